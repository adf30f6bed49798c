/*
 * Adds no behaviour: Start and Update both have empty bodies.
 */
using UnityEngine;

public class HUD_Controller : MonoBehaviour
{

    //Inicialize/ Start
    void Start()
    {

    }

    //Update
    void Update()
    {

    }
}
