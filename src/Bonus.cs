/*
 * Spins a bonus object each frame at a rate set by BonusType. Whenever the object is enabled, it
 * restores the local transform snapshot taken by GetS, so a reused bonus reappears in the same
 * local pose.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{

    public int BonusType;
    [HideInInspector]
    public Vector3 s, r, p;

    [ContextMenu("GetS")]
    public void GetS()
    {
        s = transform.localScale;
        r = transform.localEulerAngles;
        p = transform.localPosition;
    

    }
    void OnEnable()
    {
        
        transform.localPosition = p;
        transform.localScale = s;
        transform.localEulerAngles = r;
    }

    // Update is called once per frame
    void Update()
    {
        // Rates are in degrees per second, so type 0 turns 45 degrees about local Y each second; a
        // BonusType outside 0 to 3 leaves the object still.
        if (BonusType == 0)
        {
            transform.Rotate(new Vector3(0,45, 0) * Time.deltaTime, Space.Self);
        }
        else if (BonusType == 1)
        {
            transform.Rotate(new Vector3(45,32, 0) * Time.deltaTime, Space.Self);
        }
        else if (BonusType == 2)
        {
            transform.Rotate(new Vector3(45, -32, 0) * Time.deltaTime, Space.Self);
        }
        else if (BonusType == 3)
        {
            transform.Rotate(new Vector3( 45, 0, 0) * Time.deltaTime, Space.Self);
        }
      
    }
}
