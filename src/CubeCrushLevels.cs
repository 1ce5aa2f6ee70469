using UnityEngine;

/// <summary>
/// Both methods are empty, so attaching this does nothing.
/// </summary>
public class CubeCrushLevels : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {




    }

    // Update is called once per frame
    void Update()
    {

    }
}
