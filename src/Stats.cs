/*
 * Shared static counters for coins, score and bombs, plus two pure functions that turn the size of
 * a cleared cube group into points and coins.
 */
using UnityEngine;
public class Stats : MonoBehaviour
{
    public static int coins;
    public static int score;
    public static int verticalBombs;
    public static int horizontalBombs;
    public static int coloredBombs;
    /// <summary>
    /// Tiered points: up to 3 cubes score 1 each, 4–6 add 2 per cube past 3, 7–9 add 3 per cube
    /// past 6, and above 9 every cube scores 4; for example, 5→7, 8→15, 9→18 and 10→40.
    /// </summary>
    public static int CalculateScore(int numberofCubes)
    {
        int tScore = 0;
        if (numberofCubes <= 3)
            tScore += numberofCubes;
        else if (numberofCubes > 3 && numberofCubes <= 6)
            tScore += 3 + (numberofCubes - 3) * 2;
        else if (numberofCubes > 6 && numberofCubes <= 9)
            tScore += 9 + (numberofCubes - 6) * 3;
        else if (numberofCubes > 9)
            tScore += numberofCubes * 4;
        return tScore;
    }
    public static int CalculateCoins(int numberofCubes)
    {
        int tcoins = 0;
        // Zero or negative counts also land here and still yield 1 coin.
        if(numberofCubes<=3)
        {
            tcoins = 1;
        }
        else if (numberofCubes > 3 && numberofCubes <= 6)
        {
            tcoins = 3;
        }
        else if (numberofCubes > 6 && numberofCubes <= 9)
        {
            tcoins = 6;

        }
        else if (numberofCubes > 9)
        {
            tcoins = 10;
        }
        
        return tcoins;
    }
   
}
