using UnityEngine;

/// <summary>
/// Where a cleared cube stood: its x position and its column, so a replacement can be dropped
/// there.
/// </summary>
public class POSnINDEX
{
	public float xposition;
	public int xIndex;

	public POSnINDEX InitData(GameObject cube)
	{
		xposition = cube.transform.position.x;
		xIndex = cube.GetComponent<BoxRandomColor>().xIndex;
		return this;
	}
}
