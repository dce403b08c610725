/*
 * Spawns cloud prefabs at start_creat_cloud without repeats: each spawn draws a random prefab from
 * a pool and removes it, and the pool refills from cloud_gameobjects once it is empty, so every
 * prefab appears once per round. _time grows 0.2 per step, and the next spawn waits until it
 * passes a gap set by the last cloud's width.
 */
using System.Collections.Generic;
using gameobjects;
using UnityEngine;

public class background : MonoBehaviour
{
    public bool can_create_could=true;
    public GameObject[] cloud_gameobjects;
    private float _time;
    private float create_cloud_time=2f;
    public GameObject start_creat_cloud;
    private List<GameObject> now_clouds = new List<GameObject>();
    private GameObject next_cloud;
    void Start()
    {
        now_clouds.Clear();
        load_cloud();
        int index = Random.Range(0, now_clouds.Count);
        // The first cloud is drawn ahead of time, so cloud_gameobjects needs at least one entry.
        next_cloud = now_clouds[index];
        now_clouds.RemoveAt(index);
    }
    void FixedUpdate()
    {
        _time += 0.2f;
        if (can_create_could && _time > create_cloud_time)
        {
            _time = 0;
            GameObject create_cloud = Object.Instantiate(next_cloud, start_creat_cloud.transform.position,
                Quaternion.identity);
            // A wider cloud waits longer: width 2 gives a gap of 10, about 50 steps at 0.2 per
            // step.
            create_cloud_time=create_cloud.GetComponent<SpriteRenderer>().bounds.size.x*5;
            if (now_clouds.Count == 0)
            {
                load_cloud();
            }
            int index = Random.Range(0, now_clouds.Count);
            next_cloud = now_clouds[index];
            now_clouds.RemoveAt(index);
        }
    }

    private void load_cloud()
    {
        for (int i = 0; i < cloud_gameobjects.Length; i++)
        {
            now_clouds.Add(cloud_gameobjects[i]);
        }
    }
}
