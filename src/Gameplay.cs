using UnityEngine;
using System.Collections;

/// <summary>
/// On the Scripts object. Keeps the player and the firing flag, and runs the waves: enemies spawn
/// at the awake spawn points until the wave is out, and once all of them are dead the advert shows
/// for the intermission before the next, larger wave.
/// </summary>
public class Gameplay : MonoBehaviour
{
	public float m_deadSpeedMultiplier = 0.5f;
	public GameObject m_enemy = null;						//enemy prefab, with AI
	public GameObject[] m_spawnPoints = new GameObject[0];	//awake while active (TriggerDestEnemySpawnTrigger.Wake)
	public GameObject[] m_entryPoints = new GameObject[0];	//the enemies' way in
	public int m_enemiesFirstWave = 6;
	public int m_enemiesWaveIncrease = 3;
	public float m_spawnDelayMax = 2.0f;

	private GameObject m_player = null;
	private bool m_stoppedFiring = true;
	private bool m_gameOver = false;
	private int m_wave = 1;
	private int m_enemiesSpawned = 0;
	private int m_enemiesKilled = 0;
	private float m_spawnDelay = 0.0f;
	private bool m_intermission = false;
	private float m_intermissionTimer = 0.0f;
	private ArrayList m_decals = new ArrayList();

	public void SetPlayer(GameObject a_player)
	{
		m_player = a_player;
	}

	public GameObject GetPlayer()
	{
		return m_player;
	}

	public void SetStoppedFiring(bool a_value)
	{
		m_stoppedFiring = a_value;
	}

	public bool GetStoppedFiring()
	{
		return m_stoppedFiring;
	}

	public bool GetGameOver()
	{
		return m_gameOver;
	}

	public int GetWave()
	{
		return m_wave;
	}

	public int GetWaveSize()
	{
		return m_enemiesFirstWave + ((m_wave - 1) * m_enemiesWaveIncrease);
	}

	/// <summary>
	/// Called by AI as it dies.
	/// </summary>
	public void EnemyKilled()
	{
		m_enemiesKilled++;
	}

	/// <summary>
	/// Decals left in this wave fade when the next one starts.
	/// </summary>
	public void RegisterDecal(GameObject a_decal)
	{
		m_decals.Add(a_decal);
	}

	void Start()
	{
		//the level's Z-Bucks label, kept up to date by ConstantObj as the menu's is
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		GameObject zBucksTotal = GameObject.FindWithTag("Z-BucksTotal");
		if(constantObj && zBucksTotal)
		{
			constantObj.GetComponent<ConstantObj>().m_zBucksTotalObj = zBucksTotal;
			constantObj.GetComponent<ConstantObj>().UpdateZBucks();
		}
	}

	void Update()
	{
		if(m_gameOver)
			return;
		//the player's death ends the game and reports the wave reached
		if((m_player)&&(m_player.GetComponent<Player>().GetIsDead()))
		{
			m_gameOver = true;
			GameObject constantObj = GameObject.FindWithTag("ConstantObj");
			if(constantObj)
				constantObj.GetComponent<ConstantObj>().WriteToDBPlayerDirection(m_wave, "died");
			GameObject.FindWithTag("InGameMenu").GetComponent<InGameMenu>().ShowGameOverMenu();
			return;
		}
		//intermission, with the advert and its countdown
		if(m_intermission)
		{
			m_intermissionTimer += Time.deltaTime;
			GetComponent<Adverts>().SetWaveIntermissionTimer(m_intermissionTimer);
			if(m_intermissionTimer >= GetComponent<Adverts>().GetWaveIntermissionMax())
			{
				GetComponent<Adverts>().HideBanner(false);
				StartWave(m_wave + 1);
			}
			return;
		}
		//wave dead
		if(m_enemiesKilled >= GetWaveSize())
		{
			m_intermission = true;
			m_intermissionTimer = 0.0f;
			GetComponent<Adverts>().ShowBanner();
			return;
		}
		//spawn at a random awake spawn point
		m_spawnDelay += Time.deltaTime;
		if((m_enemiesSpawned < GetWaveSize())&&(m_spawnDelay >= m_spawnDelayMax))
		{
			ArrayList awake = new ArrayList();
			foreach(GameObject go in m_spawnPoints)
			{
				if(go.active)
					awake.Add(go);
			}
			if(awake.Count > 0)
			{
				GameObject spawnPoint = awake[Random.Range(0, awake.Count)] as GameObject;
				Instantiate(m_enemy, spawnPoint.transform.position, spawnPoint.transform.rotation);
				m_enemiesSpawned++;
				m_spawnDelay = 0.0f;
			}
		}
	}

	void StartWave(int a_wave)
	{
		m_wave = a_wave;
		m_enemiesSpawned = 0;
		m_enemiesKilled = 0;
		m_spawnDelay = 0.0f;
		m_intermission = false;
		//fade the last wave's decals
		foreach(GameObject go in m_decals)
		{
			if(go)
				go.GetComponent<Decal>().Kill();
		}
		m_decals.Clear();
	}
}
