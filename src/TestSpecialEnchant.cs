/*
 * At Start, logs GlobalVariables.GetSpecialEnchantDiceGrade for card grades 1 to 5 and levels up
 * to (grade + 1) * 10.
 */
using UnityEngine;

public class TestSpecialEnchant : MonoBehaviour {

    private int tryEnchant = 0;
    private int cardGrade = 5;
	// Use this for initialization
	void Start () {

        for (int g = 1; g <= 5; g++)
        {
            // Grade 1 covers levels 1 to 20 and grade 5 covers levels 1 to 60.
            for (int i = 1; i <= (g + 1) * 10; i++)
            {
                int diceGrade = GlobalVariables.GetSpecialEnchantDiceGrade(g, i);
                DebugEx.Log("CARD GRADE = " + g + ", CARD LEVEL = " + i + ", DICE GRADE = " + diceGrade);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
