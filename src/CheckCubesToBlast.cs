/*
 * Finds and clears the group of same-coloured cubes joined to a clicked cube. OnCubeClicked floods
 * outward through CheckSideCubes, collects the matching colliders in sameColored, then plays a
 * sound, scores the group, places effects and deactivates each member. It then passes the cleared
 * positions to CreateBoxesNormalMode. CheckSideCubes moves every neighbour it hits to layer 0, and
 * OnCubeClicked puts all of them back on layer 8 before it returns.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class CheckCubesToBlast : MonoBehaviour {
	public GMM gmm;

    /// <summary>
    /// Every neighbour hit during one click; it is recreated at the start of each click and emptied
    /// after its layers are restored.
    /// </summary>
    List<Collider> disabledColls;

   
    public List<Collider> sameColored;



    /// <summary>
    /// Breadth-first flood through four neighbours, matching on equal names. A cube with no
    /// matching neighbour leaves sameColored and clearedSpots empty, so nothing blasts.
    /// </summary>
    public void OnCubeClicked(Collider c)
    {

        List<POSnINDEX> clearedSpots = new List<POSnINDEX>();

        sameColored = new List<Collider>();

        disabledColls = new List<Collider>();
        List<Collider> ColSide = new List<Collider>();

        CheckSideCubes(ref c, ref ColSide);

        if(ColSide.Count>0)
        {

           // tmpCol works as a queue: the front collider is taken and added to sameColored once,
           // and its matching neighbours are appended unless they are already queued.
           List<Collider>  tmpCol = new List<Collider>(ColSide);

           ColSide = new List<Collider>();
            while(tmpCol.Count>0)
            {
                Collider cl = tmpCol[0];
                if (!sameColored.Contains(cl))
                {
                    sameColored.Add(cl);
                }

                tmpCol.RemoveAt(0);

                CheckSideCubes(ref cl, ref ColSide);
                if (ColSide.Count > 0)
                {
                    for (int j=0;j<ColSide.Count;j++)
                    {
						if(!tmpCol.Contains(ColSide[j]))
                        tmpCol.Add(ColSide[j]);

                    }

                    ColSide = new List<Collider>();
                }


            }
        }



        if (sameColored.Count > 0)
        {


			if (!StaticValues.isSoundMute)
			{
				// The sound object is destroyed after its clip length, so each blast leaves no
				// audio object behind.
				GameObject blastSound = Instantiate(gmm.cubeCrushAudio);
				blastSound.SetActive(true);
				blastSound.GetComponent<AudioSource>().Play();
				Destroy(blastSound, blastSound.GetComponent<AudioSource>().clip.length);

			}


            gmm.ScoreCalculation(sameColored.Count);
            // The clicked cube's name is its material index, so a cube named 3 in a group of 5
            // gives ScoreCalculation(5) and instantEffects(3, 5).
            List<GameObject> effects = gmm.instantEffects(int.Parse(c.name), sameColored.Count);
            
            for (int j = 0; j < sameColored.Count; j++)
            {
                // Effects are placed only when one came back for each cube; otherwise the cubes
                // still vanish without them.
                if (effects.Count == sameColored.Count)
                {

                    effects[j].transform.position = sameColored[j].transform.position;
                    effects[j].SetActive(true);
                    
                }

                sameColored[j].gameObject.SetActive(false);

                clearedSpots.Add(new POSnINDEX().InitData(sameColored[j].gameObject));
            }

            // The clicked cube's own position is added even when the flood did not include it.
            if (!sameColored.Contains(c))
            {
            

                clearedSpots.Add(new POSnINDEX().InitData(c.gameObject));

                
            }



           


        }

        // Layer 8 is restored on every neighbour that was hit, matching or not, whether or not a
        // blast happened.
        if (disabledColls.Count > 0)
        {
            for (int k = 0; k < disabledColls.Count; k++)
            {
                disabledColls[k].gameObject.layer = 8;
            }
            disabledColls = new List<Collider>();
        }

        
        if (clearedSpots.Count > 0)
        StartCoroutine(gmm.CreateBoxesNormalMode(clearedSpots));



    }



    /// <summary>
    /// Casts four rays of length cubeWidth from the cube's centre along its local left, right, up
    /// and down against cubeHitLayer. Each hit goes into disabledColls, and each hit whose name
    /// equals this cube's name, meaning the same material index, is appended to cltmp.
    /// </summary>
    public void CheckSideCubes(ref Collider cl, ref List<Collider> cltmp)
    {

        RaycastHit hit;

        Ray ray = new Ray(cl.transform.position, cl.transform.right*-1);

        if(Physics.Raycast(ray, out hit, gmm.cubeWidth, gmm.cubeHitLayer))
        {
            hit.transform.gameObject.layer = 0;
           
            if(!disabledColls.Contains(hit.collider))
            disabledColls.Add(hit.collider);
            if(cl.gameObject.name==hit.transform.name)
            {
                cltmp.Add(hit.collider);
            }
    
        }

        ray=new Ray(cl.transform.position, cl.transform.right);

        if (Physics.Raycast(ray, out hit, gmm.cubeWidth, gmm.cubeHitLayer))
        {
            hit.transform.gameObject.layer = 0;
            if(!disabledColls.Contains(hit.collider))
            disabledColls.Add(hit.collider);
            if (cl.gameObject.name == hit.transform.name)
            {
                cltmp.Add(hit.collider);
            }
        }

        ray = new Ray(cl.transform.position, cl.transform.up);

        if (Physics.Raycast(ray, out hit, gmm.cubeWidth, gmm.cubeHitLayer))
        {
            hit.transform.gameObject.layer = 0;
            if(!disabledColls.Contains(hit.collider))
            disabledColls.Add(hit.collider);
            if (cl.gameObject.name == hit.transform.name)
            {
                cltmp.Add(hit.collider);
            }
        }

        ray = new Ray(cl.transform.position, cl.transform.up * -1);

        if (Physics.Raycast(ray, out hit, gmm.cubeWidth, gmm.cubeHitLayer))
        {
            if(!disabledColls.Contains(hit.collider))
            disabledColls.Add(hit.collider);
            hit.transform.gameObject.layer = 0;
            if (cl.gameObject.name == hit.transform.name)
            {
                cltmp.Add(hit.collider);
            }
        }
        


    }




}
