using UnityEngine;

/// <summary>
/// Flies an effect to a target at a fixed speed; on arrival it hides the given object and
/// destroys itself.
/// </summary>
public class MoveTo : MonoBehaviour
{
	Vector3 target;
	float speed;
	GameObject obj;

	public void Init(Vector3 target, float speed, GameObject obj)
	{
		this.target = target;
		this.speed = speed;
		this.obj = obj;
	}

	void Update()
	{
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, target) == 0f) {
			obj.SetActive (false);
			Destroy (gameObject);
		}
	}
}
