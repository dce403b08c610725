/*
 * A floating damage number that rises 0.02 world units per frame above its target and grows as it
 * rises. Each frame it converts that world point to a screen position. If the target is destroyed,
 * it keeps rising from the target's last recorded position.
 */
using UnityEngine;
using UnityEngine.UI;

public class pain_num : MonoBehaviour
{

    float add_y;
    private Camera maincamera;
    public Transform target_transform;
    private Vector3 last_position;
    private void Start()
    {
        maincamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }
    void Update()
    {
        add_y += 0.02f;
        if (target_transform != null)
        {
            transform.position = maincamera.WorldToScreenPoint(new Vector2(target_transform.position.x, target_transform.position.y + add_y));
            last_position = target_transform.position;
        }
        else
        {
            transform.position = maincamera.WorldToScreenPoint(new Vector2(last_position.x, last_position.y + add_y));
        }
        transform.localScale = new Vector3(1 + (add_y / 4), 1 + (add_y / 4), transform.localScale.z);
    }


}
