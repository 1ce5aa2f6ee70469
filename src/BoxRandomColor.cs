/*
 * Sets up a pooled cube, runs its landing and game-over checks, and returns it to the pool. Each
 * init variant picks a material index from scrt and uses that index as the object's name, so
 * matching can compare names. It also puts the cube on layer 8, detaches it from its parent and
 * sizes it to cubeWidth, and init and init3 may attach a bonus child. Collisions mark the cube
 * grounded, LateUpdate records its row once it stops, and OnDisable clears bonus state and moves
 * the cube from liveCubes to boxesPool.
 */
using UnityEngine;

public class BoxRandomColor : MonoBehaviour
{

  
    public GameObject bonusItem;

	private bool hasLifeSaverBonus;
	public int positionIndex;
	public int xIndex;
	public int yIndex;
	
	public Transform prevParent;
	public GMM scrt;

	/// <summary>
	/// Set when the cube rests on the base or on a cube that is itself grounded, so grounding
	/// spreads upward through a stack.
	/// </summary>
	private bool isGrounded;

	private bool isVelocityZero;
	/// <summary>
	/// Paired with isVelocityZero to catch the one frame when vertical velocity changes between
	/// zero and non-zero.
	/// </summary>
	private bool wasVelocityZero;

	/// <summary>
	/// Falling spawn: x comes from GetRandomXpos, which also reports the column through xindex, and
	/// y keeps the current position.
	/// </summary>
	public void init()
	{
		int xindex = 0;
		hasLifeSaverBonus = false;
		isGrounded = false;


		
		gameObject.tag = "box";
		

		int ranindex = scrt.GetMatName();
		name = ranindex.ToString();


		gameObject.layer = 8;

		prevParent = transform.parent;
		transform.parent=null;
		transform.localScale = new Vector3(scrt.cubeWidth,scrt.cubeWidth,scrt.cubeWidth);

		GetComponent<Renderer>().material = Resources.Load<Material>("CubeMaterials/"+(ranindex).ToString());
		Vector3 pos = transform.position;

		pos.x = scrt.GetRandomXpos(ref xindex);

		positionIndex = xindex;
		xIndex = xindex;
		transform.position = pos;
		
		GetComponent<Collider>().enabled = true;

		gameObject.SetActive(true);


		// Both bonus paths run only while LifeSaverBonusObj is null and store the new object
		// there, so one spawn at a time can add a bonus this way.
		if(scrt.LifeSaverBonusObj==null)
		{
			if (scrt.LifeSaverBonusIndex ==xindex)
			{
				hasLifeSaverBonus = true;
				gameObject.tag = "lifebonus";
				
				// Integer Random.Range excludes its upper bound, so this gives 1 to 3 and the
				// first name in the list is not picked on this path.
				int ran = Random.Range(1, 4);
				
				string[] bonustype ={"HorizontalBonus",
									"SameColoredBonus",
									"SurroundBonus",
									"VerticalBonus"
				};
				
				GameObject go = Instantiate(Resources.Load<GameObject>("BonusBlaster/"+bonustype[ran]));
				
				go.transform.SetParent(transform);
				
				go.SetActive(true);


				bonusItem = go;

				scrt.LifeSaverBonusObj = go;


			}
			else
			{
				// Of 0 to 999, the 112 multiples of 9 pass, a chance of 11.2 percent per spawn.
				if(Random.Range(0,1000)%9==0)
				{
					hasLifeSaverBonus = true;
					gameObject.tag = "lifebonus";



					int ran = Random.Range(0, 4);
					string[] bonustype ={"HorizontalBonus",
									"SameColoredBonus",
									"SurroundBonus",
									"VerticalBonus"
				};
					GameObject go = Instantiate(Resources.Load<GameObject>("BonusBlaster/"+bonustype[ran]));

					go.transform.SetParent(transform);

					go.SetActive(true);

				
					bonusItem=go;

					scrt.LifeSaverBonusObj = go;

				}


			}
		}
		


		
	
	}
	
	/// <summary>
	/// Places a cube that is already at rest at a given column, row and position, and attaches no
	/// bonus.
	/// </summary>
	public void init2(int column, int row, Vector3 position)
	{
		hasLifeSaverBonus = false;
		isGrounded = true;



		gameObject.tag = "box";
		
		
		int ranindex = scrt.GetMatName();
		name = ranindex.ToString();
		



		gameObject.layer = 8;
		prevParent = transform.parent;
		transform.parent=null;
		transform.localScale = new Vector3(scrt.cubeWidth,scrt.cubeWidth,scrt.cubeWidth);
		
		GetComponent<Renderer>().material = Resources.Load<Material>("CubeMaterials/"+(ranindex).ToString());
		positionIndex = column;
		xIndex = column;
		

		transform.position = position;
		GetComponent<Collider>().enabled = true;
		gameObject.SetActive(true);

		yIndex = row;
	}

	/// <summary>
	/// Same as init, except the column comes from the caller and the position is left unchanged.
	/// </summary>
	public void init3(int column)
	{
		hasLifeSaverBonus = false;
		isGrounded = false;
		
		
		
		gameObject.tag = "box";
		
		
		int ranindex = scrt.GetMatName();
		name = ranindex.ToString();
		
		
		
		
		gameObject.layer = 8;
		prevParent = transform.parent;
		transform.parent=null;
		transform.localScale = new Vector3(scrt.cubeWidth,scrt.cubeWidth,scrt.cubeWidth);
		
		GetComponent<Renderer>().material = Resources.Load<Material>("CubeMaterials/"+(ranindex).ToString());
		positionIndex = column;
		xIndex = column;
		GetComponent<Collider>().enabled = true;

		gameObject.SetActive(true);
		
		if(scrt.LifeSaverBonusObj==null)
		{
		if (scrt.LifeSaverBonusIndex == column)
		{
			hasLifeSaverBonus = true;
	
			gameObject.tag = "lifebonus";

			int ran = Random.Range(1, 4);
			
			string[] bonustype ={"HorizontalBonus",
								"SameColoredBonus",
								"SurroundBonus",
								"VerticalBonus"
			};
			
			GameObject go = Instantiate(Resources.Load<GameObject>("BonusBlaster/"+bonustype[ran]));
			
			go.transform.SetParent(transform);
			
			go.SetActive(true);

			bonusItem = go;

			scrt.LifeSaverBonusObj = go;
				
			
		}
		else
		{
			if(Random.Range(0,1000)%9==0)
			{


				hasLifeSaverBonus = true;
				gameObject.tag = "lifebonus";
				
				

				int ran = Random.Range(0, 4);
				
				string[] bonustype ={"HorizontalBonus",
									"SameColoredBonus",
									"SurroundBonus",
									"VerticalBonus"
				};
				
				GameObject go = Instantiate(Resources.Load<GameObject>("BonusBlaster/"+bonustype[ran]));
				
				go.transform.SetParent(transform);
				
				go.SetActive(true);

				bonusItem = go;

				scrt.LifeSaverBonusObj = go;
				
				
				
			}
			
			
		}
		}
		
		
		
		
		
	}

	/// <summary>
	/// A falling cube stops only on the base or on a cube that is already grounded; touching
	/// another falling cube leaves it moving.
	/// </summary>
	private void OnCollisionEnter(Collision theCollision)
    {
		if (theCollision.gameObject.CompareTag("base"))
		{
			if (!isGrounded)
            {
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				isGrounded = true;

				if (!StaticValues.isSoundMute)
				{
					GetComponent<AudioSource>().Play();
				}
			}
		}
		else if (theCollision.gameObject.CompareTag("box") || theCollision.gameObject.CompareTag("lifebonus"))
		{
			if (!isGrounded)
            {
				if (theCollision.gameObject.GetComponent<BoxRandomColor>().isGrounded)
                {
					isGrounded = true;
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					if (!StaticValues.isSoundMute)
					{
						GetComponent<AudioSource>().Play();
					}
				}
			}
		}

		if (isGrounded)
		{
			if (transform.position.y >= scrt.upperLimit.position.y)
			{
				if (StaticValues.isNonStopMode)
				{
					scrt.OnGameOver();
				}
			}
			else
			{
				if (scrt.LifeSaverBonusCount > 0)
				{
					// Each time the count allows, the first grounded cube within three cube widths
					// of upperLimit claims LifeSaverBonusIndex for its column. For example,
					// cubeWidth 1, limit at y 10 and cube at y 7.5 give dist 2.5, which qualifies,
					// and the next spawn in that column gets a bonus.
					if (scrt.LifeSaverBonusIndex == -1)
					{
						float dist = Mathf.Abs(scrt.upperLimit.position.y - transform.position.y);
						if (dist <= (scrt.cubeWidth * 3))
						{
							scrt.LifeSaverBonusCount--;
							scrt.LifeSaverBonusIndex = positionIndex;
						}
					}
				}
			}
		}


	}

	void Update()
	{
		// After game over, cubes at or above the limit are deactivated, which sends them through
		// OnDisable back into the pool.
		if (GMM.isGameOver)
		{
			if (transform.position.y >= scrt.upperLimit.position.y)
            {
				gameObject.SetActive(false);
			}
		}

		// Any upward speed above 1.25 is cancelled, so a collision cannot push a cube up out of
		// the stack.
		if (GetComponent<Rigidbody>().velocity.y > 1.25f)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

	void LateUpdate()
	{
		if(GetComponent<Rigidbody>().velocity.y!=0)
		{
			isVelocityZero = false;
		}
		else
		{
			isVelocityZero=true;
		}

		// Acts only on the frame the state flips, so the row search runs once each time the cube
		// comes to rest. yIndex becomes the first cell in column xIndex whose bound contains the
		// position, and keeps its old value if none does.
		if(wasVelocityZero!=isVelocityZero)
		{
			wasVelocityZero = isVelocityZero;
			if(isVelocityZero)
			{
				if(StaticValues.isNonStopMode)
				{

					for(int i=0;i<scrt.grideboxes1[xIndex].Boundbox.Length;i++)
					{
						if(scrt.grideboxes1[xIndex].Boundbox[i].Contains(transform.position))
						{
							yIndex = i;
							break;	
						}
					}
				
				
				
				}
			
				
				
			}
		}
	}




	void OnDisable()
	{
		// In Unity a destroyed object compares equal to null, which lets init and init3 create a
		// new bonus once this one is gone.
		if (bonusItem != null)
		{
			Destroy(bonusItem);
		}

		if (hasLifeSaverBonus)
		{
			hasLifeSaverBonus = false;
			if (scrt.LifeSaverBonusIndex != -1)
			{
				scrt.LifeSaverBonusIndex = -1;
			}
			
		}

		if(scrt.liveCubes.Contains(gameObject)){
			scrt.liveCubes.Remove (gameObject);
		}
		// The Contains check keeps the pool free of duplicates when a cube is disabled more than
		// once.
		if (!scrt.boxesPool.Contains (gameObject))
		{
			scrt.boxesPool.Add (gameObject);
		}
		
		GetComponent<Collider>().enabled = false;
	}

}
