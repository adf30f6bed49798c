using UnityEngine;

/// <summary>
/// Scales the bar along x by current health over 10, so 10 health fills it and 5 gives a scale of
/// 0.5.
/// </summary>
public class Lifebar : MonoBehaviour
{
    private int LifeBoss;
    public Transform barLife;

    // Start is called before the first frame update
    void Start()
    {
        LifeBoss = GetComponent<Character_Manager>().healthPoints;
    }

    // Update is called once per frame
    void Update()
    {
        LifeBarBoss();
    }

    private void LifeBarBoss()
    {
        if (LifeBoss != GetComponent<Character_Manager>().healthPoints)
        {
            LifeBoss = GetComponent<Character_Manager>().healthPoints;
        }

        // Health at or below zero gives a scale of zero or below.
        barLife.localScale = new Vector3((float)LifeBoss / 10, 1, 1);
    }
}
