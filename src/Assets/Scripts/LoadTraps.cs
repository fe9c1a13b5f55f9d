using System;
using UnityEngine;

[Serializable]
public class LoadTraps : MonoBehaviour
{
	public SprayTrap Spray;

	public SoundScare SoundScare;

	public Gold Goldie;

	public GameObject Paper;

	public GameObject vine;

	public GameObject vine2;

	public GameObject vine3;

	public GameObject Skeleton;

	public GameObject vineFloor1;

	public GameObject vineFloor2;

	public GameObject vineCeiling;

	public GameObject torch;

	public GameObject Pillar;

	public GameObject PillarVines;

	public GameObject AstronomyPuzzle;

	public GameObject SkeletonSpike;

	public GameObject SkeletonSpike2;

	public GameObject PillarPuzle;

	public GameObject pot1;

	public GameObject pot3;

	public GameObject[] Murals;

	public virtual void Start()
	{
		int num = default(int);
		num = UnityEngine.Random.Range(0, 100);
		if (num < 3)
		{
			SprayTrap sprayTrap = null;
			sprayTrap = UnityEngine.Object.Instantiate(Spray, transform.position, Quaternion.Euler(270f, 0f, 0f)) as SprayTrap;
			sprayTrap.transform.parent = transform;
			float x = sprayTrap.transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
			Vector3 position = sprayTrap.transform.position;
			position.x = x;
			sprayTrap.transform.position = position;
			float z = sprayTrap.transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f);
			Vector3 position2 = sprayTrap.transform.position;
			position2.z = z;
			sprayTrap.transform.position = position2;
		}
		else if (num < 20)
		{
			SoundScare soundScare = null;
			soundScare = UnityEngine.Object.Instantiate(SoundScare, transform.position, Quaternion.Euler(270f, 0f, 0f)) as SoundScare;
			soundScare.transform.parent = transform;
			float x2 = soundScare.transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
			Vector3 position3 = soundScare.transform.position;
			position3.x = x2;
			soundScare.transform.position = position3;
			float z2 = soundScare.transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f);
			Vector3 position4 = soundScare.transform.position;
			position4.z = z2;
			soundScare.transform.position = position4;
		}
		num = UnityEngine.Random.Range(0, 100);
		if (num < 10)
		{
			Gold gold = null;
			gold = UnityEngine.Object.Instantiate(Goldie, transform.position, transform.rotation) as Gold;
			gold.transform.parent = transform;
			float x3 = gold.transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
			Vector3 position5 = gold.transform.position;
			position5.x = x3;
			gold.transform.position = position5;
			float z3 = gold.transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f);
			Vector3 position6 = gold.transform.position;
			position6.z = z3;
			gold.transform.position = position6;
		}
		else if (num < 10)
		{
			GameObject gameObject = null;
			gameObject = UnityEngine.Object.Instantiate(Paper, transform.position, transform.rotation) as GameObject;
			gameObject.transform.parent = transform;
			float x4 = gameObject.transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
			Vector3 position7 = gameObject.transform.position;
			position7.x = x4;
			gameObject.transform.position = position7;
			float z4 = gameObject.transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f);
			Vector3 position8 = gameObject.transform.position;
			position8.z = z4;
			gameObject.transform.position = position8;
			float num2 = 0.03f;
			Vector3 position9 = gameObject.transform.position;
			position9.y = num2;
			gameObject.transform.position = position9;
		}
		num = default(int);
		num = UnityEngine.Random.Range(0, 100);
		if (num < 75)
		{
			GameObject gameObject2 = null;
			num = UnityEngine.Random.Range(0, 100);
			if (num < 20)
			{
				gameObject2 = (UnityEngine.Object.Instantiate(vine, transform.position, transform.rotation) as GameObject);
				int num3 = 90 * UnityEngine.Random.Range(0, 5);
				Quaternion rotation = gameObject2.transform.rotation;
				Vector3 eulerAngles = rotation.eulerAngles;
				eulerAngles.y = num3;
				rotation.eulerAngles = eulerAngles;
				gameObject2.transform.rotation = rotation;
				gameObject2.transform.parent = transform;
			}
			else if (num < 60)
			{
				gameObject2 = (UnityEngine.Object.Instantiate(Skeleton, transform.position, transform.rotation) as GameObject);
				int num4 = 90 * UnityEngine.Random.Range(0, 5);
				Quaternion rotation2 = gameObject2.transform.rotation;
				Vector3 eulerAngles3 = rotation2.eulerAngles;
				eulerAngles3.y = num4;
				rotation2.eulerAngles = eulerAngles3;
				gameObject2.transform.rotation = rotation2;
				gameObject2.transform.parent = transform;
			}
			else if (num < 70)
			{
				gameObject2 = (UnityEngine.Object.Instantiate(vine2, transform.position, transform.rotation) as GameObject);
				int num5 = 90 * UnityEngine.Random.Range(0, 5);
				Quaternion rotation3 = gameObject2.transform.rotation;
				Vector3 eulerAngles5 = rotation3.eulerAngles;
				eulerAngles5.y = num5;
				rotation3.eulerAngles = eulerAngles5;
				gameObject2.transform.rotation = rotation3;
				gameObject2.transform.parent = transform;
			}
			else if (num < 80)
			{
				gameObject2 = (UnityEngine.Object.Instantiate(vine3, transform.position, transform.rotation) as GameObject);
				int num6 = 90 * UnityEngine.Random.Range(0, 5);
				Quaternion rotation4 = gameObject2.transform.rotation;
				Vector3 eulerAngles7 = rotation4.eulerAngles;
				eulerAngles7.y = num6;
				rotation4.eulerAngles = eulerAngles7;
				gameObject2.transform.rotation = rotation4;
				gameObject2.transform.parent = transform;
			}
			else
			{
				int num7 = default(int);
				num7 = UnityEngine.Random.Range(0, Murals.Length);
				GameObject gameObject3 = null;
				gameObject3 = (UnityEngine.Object.Instantiate(Murals[num7], transform.position, transform.rotation) as GameObject);
				float y = gameObject3.transform.position.y + 45f / 100f;
				Vector3 position10 = gameObject3.transform.position;
				position10.y = y;
				gameObject3.transform.position = position10;
				gameObject3.transform.parent = transform;
			}
			num = UnityEngine.Random.Range(0, 100);
			GameObject gameObject4 = null;
			if (num < 15)
			{
				gameObject4 = (UnityEngine.Object.Instantiate(vineFloor1, transform.position, transform.rotation) as GameObject);
				int num8 = UnityEngine.Random.Range(0, 360);
				Quaternion rotation5 = gameObject4.transform.rotation;
				Vector3 eulerAngles9 = rotation5.eulerAngles;
				eulerAngles9.y = num8;
				rotation5.eulerAngles = eulerAngles9;
				gameObject4.transform.rotation = rotation5;
				float x5 = gameObject4.transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
				Vector3 position11 = gameObject4.transform.position;
				position11.x = x5;
				gameObject4.transform.position = position11;
				float z5 = gameObject4.transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f);
				Vector3 position12 = gameObject4.transform.position;
				position12.z = z5;
				gameObject4.transform.position = position12;
				gameObject4.transform.parent = transform;
			}
			else if (num < 30)
			{
				gameObject4 = (UnityEngine.Object.Instantiate(vineFloor2, transform.position, transform.rotation) as GameObject);
				int num9 = UnityEngine.Random.Range(0, 360);
				Quaternion rotation6 = gameObject4.transform.rotation;
				Vector3 eulerAngles11 = rotation6.eulerAngles;
				eulerAngles11.y = num9;
				rotation6.eulerAngles = eulerAngles11;
				gameObject4.transform.rotation = rotation6;
				float x6 = gameObject4.transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
				Vector3 position13 = gameObject4.transform.position;
				position13.x = x6;
				gameObject4.transform.position = position13;
				float z6 = gameObject4.transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f);
				Vector3 position14 = gameObject4.transform.position;
				position14.z = z6;
				gameObject4.transform.position = position14;
				gameObject4.transform.parent = transform;
			}
			else if (num < 45)
			{
				gameObject4 = (UnityEngine.Object.Instantiate(vineCeiling, transform.position, transform.rotation) as GameObject);
				int num10 = UnityEngine.Random.Range(0, 360);
				Quaternion rotation7 = gameObject4.transform.rotation;
				Vector3 eulerAngles13 = rotation7.eulerAngles;
				eulerAngles13.y = num10;
				rotation7.eulerAngles = eulerAngles13;
				gameObject4.transform.rotation = rotation7;
				float x7 = gameObject4.transform.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
				Vector3 position15 = gameObject4.transform.position;
				position15.x = x7;
				gameObject4.transform.position = position15;
				float z7 = gameObject4.transform.position.z + UnityEngine.Random.Range(-0.2f, 0.2f);
				Vector3 position16 = gameObject4.transform.position;
				position16.z = z7;
				gameObject4.transform.position = position16;
				gameObject4.transform.parent = transform;
			}
		}
		num = UnityEngine.Random.Range(0, 100);
		if (num < 20)
		{
			GameObject gameObject5 = null;
			gameObject5 = (UnityEngine.Object.Instantiate(torch, transform.position, transform.rotation) as GameObject);
			int num11 = 90 * UnityEngine.Random.Range(0, 5);
			Quaternion rotation8 = gameObject5.transform.rotation;
			Vector3 eulerAngles15 = rotation8.eulerAngles;
			eulerAngles15.y = num11;
			rotation8.eulerAngles = eulerAngles15;
			gameObject5.transform.rotation = rotation8;
			gameObject5.transform.parent = transform;
		}
		num = UnityEngine.Random.Range(0, 100);
		if (num < 50)
		{
			GameObject gameObject6 = null;
			int num12 = UnityEngine.Random.Range(0, 100);
			if (num12 < 50)
			{
				gameObject6 = (UnityEngine.Object.Instantiate(Pillar, transform.position, transform.rotation) as GameObject);
			}
			else if (num12 < 60)
			{
				gameObject6 = (UnityEngine.Object.Instantiate(PillarVines, transform.position, transform.rotation) as GameObject);
			}
			else if (num12 < 70)
			{
				gameObject6 = (UnityEngine.Object.Instantiate(SkeletonSpike, transform.position, transform.rotation) as GameObject);
			}
			else if (num12 < 75)
			{
				gameObject6 = (UnityEngine.Object.Instantiate(SkeletonSpike2, transform.position, transform.rotation) as GameObject);
			}
			else if (num12 < 87)
			{
				gameObject6 = (UnityEngine.Object.Instantiate(AstronomyPuzzle, transform.position, transform.rotation) as GameObject);
			}
			else
			{
				gameObject6 = (UnityEngine.Object.Instantiate(PillarPuzle, transform.position, transform.rotation) as GameObject);
			}
			gameObject6.transform.parent = transform;
			int num13 = default(int);
			for (num13 = UnityEngine.Random.Range(-1, 2); num13 == 0; num13 = UnityEngine.Random.Range(-1, 2))
			{
			}
			float x8 = gameObject6.transform.position.x + (float)num13 * 0.4f;
			Vector3 position17 = gameObject6.transform.position;
			position17.x = x8;
			gameObject6.transform.position = position17;
			for (num13 = UnityEngine.Random.Range(-1, 2); num13 == 0; num13 = UnityEngine.Random.Range(-1, 2))
			{
			}
			float z8 = gameObject6.transform.position.z + (float)num13 * 0.4f;
			Vector3 position18 = gameObject6.transform.position;
			position18.z = z8;
			gameObject6.transform.position = position18;
			int num14 = UnityEngine.Random.Range(0, 360);
			Quaternion rotation9 = gameObject6.transform.rotation;
			Vector3 eulerAngles17 = rotation9.eulerAngles;
			eulerAngles17.y = num14;
			rotation9.eulerAngles = eulerAngles17;
			gameObject6.transform.rotation = rotation9;
		}
		num = UnityEngine.Random.Range(0, 100);
		GameObject gameObject7 = null;
		if (num < 15)
		{
			gameObject7 = (UnityEngine.Object.Instantiate(pot1, transform.position, transform.rotation) as GameObject);
			int num15 = UnityEngine.Random.Range(0, 360);
			Quaternion rotation10 = gameObject7.transform.rotation;
			Vector3 eulerAngles19 = rotation10.eulerAngles;
			eulerAngles19.y = num15;
			rotation10.eulerAngles = eulerAngles19;
			gameObject7.transform.rotation = rotation10;
			gameObject7.transform.parent = transform;
		}
		else if (num < 30)
		{
			gameObject7 = (UnityEngine.Object.Instantiate(pot3, transform.position, transform.rotation) as GameObject);
			int num16 = UnityEngine.Random.Range(0, 360);
			Quaternion rotation11 = gameObject7.transform.rotation;
			Vector3 eulerAngles21 = rotation11.eulerAngles;
			eulerAngles21.y = num16;
			rotation11.eulerAngles = eulerAngles21;
			gameObject7.transform.rotation = rotation11;
			gameObject7.transform.parent = transform;
		}
	}

	public virtual void Update()
	{
	}
}
