/*
 * Spawns fruit prefabs on separate coroutines at random x positions inside a collider's bounds,
 * keeping each new fruit apart from the previous one. Elapsed time grows every frame and, divided
 * by curveScale, drives each fruit's frequency curve. StopSpaw stores per-fruit start delays,
 * resets the elapsed time, stops the coroutines and destroys the tagged fruit, so a later
 * SpawFruits resumes with the saved delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FruitSpawer : MonoBehaviour
{
	private const int FruitGap = 4;

	public Collider spawCollider;
	public FruitProperty[] fruitPrefabs;
	public float lastElapseTime;

	private float elapseTime;
	private float lastFruitPosX;
	private float minOffsetX;

	private Dictionary<string, float> fruitStatus = new Dictionary<string, float>();
	private List<Coroutine> coroutines = new List<Coroutine>();

	// Balance game values
	public float curveScale = 10.0f;


	private void Update()
	{
		elapseTime += Time.deltaTime;
	}

	public void SetElapseTime(float time)
	{
		elapseTime = time;
	}

	public void ResetFruitsStatus()
	{
		fruitStatus.Clear();
		foreach (var fruit in fruitPrefabs)
		{
			fruitStatus[fruit.name] = fruit.delay; 
		}
	}

	public void SaveFruitsStatus()
	{
		int index = 0;
		foreach (var fruit in fruitPrefabs)
		{
			// A fruit whose start delay has not run out keeps the remainder. The others get
			// staggered delays in successive one-second windows; for example, two ready fruits get
			// delays in [0,1) and [1,2).
			var remainDelay = Mathf.Max(0.0f, fruit.delay - elapseTime);
			if (remainDelay > 0.0f)
			{
				fruitStatus[fruit.name] = remainDelay;
			}
			else
			{
				fruitStatus[fruit.name] = UnityEngine.Random.Range(index, (index + 1.0f));
				index++;
			}
		}
	}

	private IEnumerator coroutineFruit(FruitProperty fruit)
	{
		var delay = fruit.delay;

		if(fruitStatus.ContainsKey(fruit.name))
		{
			delay = fruitStatus[fruit.name];
		}

		yield return new WaitForSeconds(delay);

		// Runs until the coroutine is stopped. With elapseTime 20 and curveScale 10, the curve is
		// read at 2, and its value is the wait in seconds before the next fruit.
		while (true)
		{
			InstantiateFruit(fruit);

			var elapse = elapseTime / curveScale;
			var freq = fruit.freqCurve.Evaluate(elapse);
			yield return new WaitForSeconds(freq);
		}
	}

	private void InstantiateFruit(FruitProperty fruit)
	{
		// A quarter of the collider's width is the minimum horizontal gap from the previous fruit.
		minOffsetX = Mathf.Abs(spawCollider.bounds.max.x - spawCollider.bounds.min.x) / FruitGap;

		var pos = spawCollider.bounds.center;
		{
			// Handle followup.
			float minX;
			float maxX;
			// The new fruit goes on the opposite side of the centre from the previous one.
			// Example: with bounds -2 to 2, last fruit at -1 and a gap of 1, the range is 0 to 2.
			if (lastFruitPosX < spawCollider.bounds.center.x) // fruit spaw at right
			{
				minX = lastFruitPosX + minOffsetX;
				maxX = spawCollider.bounds.max.x;
			}
			else
			{
				minX = spawCollider.bounds.min.x;
				maxX = lastFruitPosX - minOffsetX;
			}

			var x = UnityEngine.Random.Range(minX, maxX);
			x = Mathf.Clamp(
				x,
				spawCollider.bounds.min.x,
				spawCollider.bounds.max.x);

			pos.x = x;
			lastFruitPosX = x;
		}

		var go = Instantiate(fruit.gameObject);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.Euler(0, 180, 0);
		go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		go.transform.position = pos;
	}

	public void SpawFruits()
	{
		foreach (var fruit in fruitPrefabs)
		{
			coroutines.Add(StartCoroutine(coroutineFruit(fruit)));
		}
	}

	private void RemoveAllFruits()
	{
		var fruits = GameObject.FindGameObjectsWithTag("MinigameFruit");
		foreach (var fruit in fruits)
		{
			Destroy(fruit);
		}
	}

	public void StopSpaw()
	{
		SaveFruitsStatus();

		// lastElapseTime keeps the session's duration readable after elapseTime is zeroed.
		lastElapseTime = elapseTime;
		elapseTime = 0;

		foreach (var coroutine in coroutines)
		{
			StopCoroutine(coroutine);
		}
		coroutines.Clear();

		RemoveAllFruits();
	}

	private void OnDestroy()
	{
		StopSpaw();
	}
}
