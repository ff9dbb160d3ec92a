/*
 * Hides the text at start and shows it when a non-trigger Player collider enters. Nothing in this
 * class hides the text again.
 */
using UnityEngine;

public class Sign : MonoBehaviour
{
    public GameObject text;
    // Use this for initialization
    void Start()
    {
        text.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.isTrigger)
        {
            if (col.CompareTag("Player"))
            {
                text.SetActive(true);
            }
        }
    }
}
