/*
 * Pre-creates inactive copies of each configured prefab in Start. It hands them out by tag through
 * the static singletonObjectPooler, recycling each pool in a fixed rotation instead of
 * instantiating at spawn time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour {
    #region singleton
    /// <summary>
    /// Assigned in Start, so it stays null for any caller that runs before this component's Start.
    /// </summary>
    public static ObjectPooler singletonObjectPooler;
    #endregion
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;
    // Use this for initialization
    void Start () 
    {
        singletonObjectPooler = this;
        poolDictionary = new Dictionary<string, Queue<GameObject>>();
        foreach(Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();
            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }
            // Dictionary.Add throws if two pools share a tag.
            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    public GameObject SpawnObject(string tag,Vector3 position,Quaternion rotation)
    {
        if(!poolDictionary.ContainsKey(tag))
        {
            // Unknown tags return null, so callers must check the result.
            return null;
        }
        // Dequeue followed by Enqueue rotates the queue. With size 3 holding A, B and C, the
        // fourth spawn returns A again even if A is still active. A pool of size 0 makes Dequeue
        // throw.
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();
        poolDictionary[tag].Enqueue(objectToSpawn);
        objectToSpawn.SetActive(true);
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;
        return objectToSpawn;
    }
}
