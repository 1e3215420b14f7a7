/*
 * Spawns one copy of the EnemyPf prefab at Start if isSpawn is set, and counts each spawn in
 * NowCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemySpawn : MonoBehaviour {

    public GameObject EnemyPf;//敌人预制

    public int MaxCount;//最大生成数量
    public int NowCount;//当前生生成数量
    
    public bool isSpawn; 

    void Start () {

        SpawnEnemy();
	}
	
    /// <summary>
    /// 生成敌人
    /// </summary>
    public void SpawnEnemy()
    {
        if (isSpawn == true)
        {
            // Instantiate places the copy at the prefab's own position and rotation.
            Instantiate(EnemyPf);
            NowCount++;

        }

        
    }

    private void OnDrawGizmos()
    {
    }

}
