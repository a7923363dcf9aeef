/*
 * Each frame, fills healthList so that Player.Instance.life slots show the full sprite and the
 * rest show the empty one.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {

    public Image[] healthList;
    public Sprite healthEmpty;
    public Sprite health;

    void Update()
    {
        for (int i = 0; i < healthList.Length; i++)
        {
            // Example: life 2 with four images gives slots 0 and 1 full, slots 2 and 3 empty.
            if(i < Player.Instance.life)
            {
                healthList[i].sprite = health;
            }
            else
            {
                healthList[i].sprite = healthEmpty;
            }
        }
    }
	
}
