/*
 * Destroys its object after a delay chosen by id: 0.67 s for id 1 and 0.84 s for id 2. Other ids
 * leave the object in place.
 */
using UnityEngine;

public class effect_object : MonoBehaviour
{
    public int id;
    private void Start()
    {
        switch(id)
        {
            case 1:
                Destroy(gameObject, 0.67f);
                break;
            case 2:
                Destroy(gameObject, 0.84f);
                break;
        }
    }
}
