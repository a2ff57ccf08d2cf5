/*
 * Spawns prefabSpawnable at a random spawn point plus a random offset, on a timer started in
 * Start. It can also reschedule itself with a new random interval after each spawn.
 */
using UnityEngine;

public class SpawnerBase : MonoBehaviour
{
  public GameObject prefabSpawnable;

  public bool bEnableOffset = false;

  public bool bEnableRandomizeSpawnTime = false;

  public Transform[] spawnPoints;
  public bool bEnablefixedSpawnPoint = true;
  public Vector2 spawnOffset = new Vector2(1, 10);
  public float initialSpawnTime = 3.0f;
  public Vector2 spawnTimeRange = new Vector2(1, 3);

  // Use this for initialization
  void Start()
  {
    InvokeRepeating("Spawn", initialSpawnTime, initialSpawnTime);
  }

  // Update is called once per frame
  void Update()
  {

  }

  void Spawn()
  {
    int randomSpawnPoint = Random.Range(0, spawnPoints.Length);
    if (prefabSpawnable != null)
    {

      // The int overload excludes its maximum, so the default range of 1 to 10 yields offsets of 1
      // to 9 on X and Z.
      int randomX = Random.Range((int)spawnOffset.x, (int)spawnOffset.y);
      int randomZ = Random.Range((int)spawnOffset.x, (int)spawnOffset.y);

      Vector3 offset = new Vector3(randomX, 0, randomZ);

      Instantiate(prefabSpawnable, spawnPoints[randomSpawnPoint].position + offset, spawnPoints[randomSpawnPoint].rotation);
    }
    else
    {
      Debug.Log("Please set a Prefab at this " + ToString() + " spawner...");
    }

    //Randomize spwan?
    if (bEnableRandomizeSpawnTime)
    {
      //Reset InvokeRepeating
      CancelInvoke();

      // This is also an int range, so the default of 1 to 3 gives an interval of 1 or 2 seconds.
      float time = Random.Range((int)spawnTimeRange.x, (int)spawnTimeRange.y);
      InvokeRepeating("Spawn", time, time);
    }
  }
}
