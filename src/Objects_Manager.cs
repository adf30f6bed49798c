/*
 * Stores lifePoints, which PlayerDamage lowers by the given value with no floor and no reaction at
 * zero.
 */
using UnityEngine;

public class Objects_Manager : MonoBehaviour
{
    public int lifePoints;  

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayerDamage ( int value) 
   {
        lifePoints -= value;
   }

}
