/*
 * Fills one tile with random content once, when the tile starts. Each category rolls its own 0 to
 * 99 number, so one tile can get a trap, gold, a wall decoration, a floor or ceiling overlay, a
 * torch, a pillar-type piece and a pot all together. Each branch clones a prefab at this object's
 * position, jitters or rotates it, and parents it here. The spawned content then moves with this
 * object and is destroyed along with it. The prefab fields must be assigned for any branch that
 * can be rolled, and Murals must hold at least one entry.
 */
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
		// Trap roll: 0 to 2 (3%) gives a spray trap and 3 to 19 (17%) a sound scare. The other 80%
		// of tiles get no trap.
		int num = UnityEngine.Random.Range(0, 100);
		if (num < 3)
		{
			// Both trap kinds are cloned tipped 270 degrees about x, not with this tile's
			// rotation.
			SprayTrap sprayTrap = UnityEngine.Object.Instantiate(Spray, transform.position, Quaternion.Euler(270f, 0f, 0f)) as SprayTrap;
			sprayTrap.transform.parent = transform;
			Vector3 position = sprayTrap.transform.position;
			// x and z are nudged separately by up to ±0.2 units, with both ends included for float
			// Range, so the trap does not sit dead centre.
			position.x += UnityEngine.Random.Range(-0.2f, 0.2f);
			sprayTrap.transform.position = position;
			Vector3 position2 = sprayTrap.transform.position;
			position2.z += UnityEngine.Random.Range(-0.2f, 0.2f);
			sprayTrap.transform.position = position2;
		}
		else if (num < 20)
		{
			SoundScare soundScare = UnityEngine.Object.Instantiate(SoundScare, transform.position, Quaternion.Euler(270f, 0f, 0f)) as SoundScare;
			soundScare.transform.parent = transform;
			Vector3 position3 = soundScare.transform.position;
			position3.x += UnityEngine.Random.Range(-0.2f, 0.2f);
			soundScare.transform.position = position3;
			Vector3 position4 = soundScare.transform.position;
			position4.z += UnityEngine.Random.Range(-0.2f, 0.2f);
			soundScare.transform.position = position4;
		}
		num = UnityEngine.Random.Range(0, 100);
		// A roll of 0 to 9 (10%) places gold, using the same ±0.2 jitter.
		if (num < 10)
		{
			Gold gold = UnityEngine.Object.Instantiate(Goldie, transform.position, transform.rotation) as Gold;
			gold.transform.parent = transform;
			Vector3 position5 = gold.transform.position;
			position5.x += UnityEngine.Random.Range(-0.2f, 0.2f);
			gold.transform.position = position5;
			Vector3 position6 = gold.transform.position;
			position6.z += UnityEngine.Random.Range(-0.2f, 0.2f);
			gold.transform.position = position6;
		}
		else if (num < 10)
		{
			// Paper is also dropped to a fixed world height of 0.03 after the jitter.
			GameObject gameObject = UnityEngine.Object.Instantiate(Paper, transform.position, transform.rotation) as GameObject;
			gameObject.transform.parent = transform;
			Vector3 position7 = gameObject.transform.position;
			position7.x += UnityEngine.Random.Range(-0.2f, 0.2f);
			gameObject.transform.position = position7;
			Vector3 position8 = gameObject.transform.position;
			position8.z += UnityEngine.Random.Range(-0.2f, 0.2f);
			gameObject.transform.position = position8;
			Vector3 position9 = gameObject.transform.position;
			position9.y = 0.03f;
			gameObject.transform.position = position9;
		}
		num = UnityEngine.Random.Range(0, 100);
		// 75% of tiles get a wall decoration plus a chance at a floor or ceiling overlay. The
		// other 25% skip both.
		if (num < 75)
		{
			GameObject gameObject2 = null;
			num = UnityEngine.Random.Range(0, 100);
			// Second roll: vine 0 to 19 (20%), skeleton 20 to 59 (40%), vine2 60 to 69 (10%),
			// vine3 70 to 79 (10%), mural 80 to 99 (20%).
			if (num < 20)
			{
				gameObject2 = (UnityEngine.Object.Instantiate(vine, transform.position, transform.rotation) as GameObject);
				Quaternion rotation = gameObject2.transform.rotation;
				Vector3 eulerAngles = rotation.eulerAngles;
				// Range(0, 5) yields 0 to 4, so the yaw is one of 0, 90, 180, 270 or 360 degrees.
				// That keeps the piece square to the tile's walls.
				eulerAngles.y = 90 * UnityEngine.Random.Range(0, 5);
				rotation.eulerAngles = eulerAngles;
				gameObject2.transform.rotation = rotation;
				gameObject2.transform.parent = transform;
			}
			else if (num < 60)
			{
				gameObject2 = (UnityEngine.Object.Instantiate(Skeleton, transform.position, transform.rotation) as GameObject);
				Quaternion rotation2 = gameObject2.transform.rotation;
				Vector3 eulerAngles3 = rotation2.eulerAngles;
				eulerAngles3.y = 90 * UnityEngine.Random.Range(0, 5);
				rotation2.eulerAngles = eulerAngles3;
				gameObject2.transform.rotation = rotation2;
				gameObject2.transform.parent = transform;
			}
			else if (num < 70)
			{
				gameObject2 = (UnityEngine.Object.Instantiate(vine2, transform.position, transform.rotation) as GameObject);
				Quaternion rotation3 = gameObject2.transform.rotation;
				Vector3 eulerAngles5 = rotation3.eulerAngles;
				eulerAngles5.y = 90 * UnityEngine.Random.Range(0, 5);
				rotation3.eulerAngles = eulerAngles5;
				gameObject2.transform.rotation = rotation3;
				gameObject2.transform.parent = transform;
			}
			else if (num < 80)
			{
				gameObject2 = (UnityEngine.Object.Instantiate(vine3, transform.position, transform.rotation) as GameObject);
				Quaternion rotation4 = gameObject2.transform.rotation;
				Vector3 eulerAngles7 = rotation4.eulerAngles;
				eulerAngles7.y = 90 * UnityEngine.Random.Range(0, 5);
				rotation4.eulerAngles = eulerAngles7;
				gameObject2.transform.rotation = rotation4;
				gameObject2.transform.parent = transform;
			}
			else
			{
				// Picks any mural index from 0 to Length minus 1.
				int num7 = UnityEngine.Random.Range(0, Murals.Length);
				GameObject gameObject3 = (UnityEngine.Object.Instantiate(Murals[num7], transform.position, transform.rotation) as GameObject);
				Vector3 position10 = gameObject3.transform.position;
				// Murals keep this tile's rotation and are not spun. They are lifted 0.45 units
				// instead.
				position10.y += 0.45f;
				gameObject3.transform.position = position10;
				gameObject3.transform.parent = transform;
			}
			// Overlay roll: vineFloor1 0 to 14, vineFloor2 15 to 29, vineCeiling 30 to 44. Rolls
			// of 45 to 99 (55%) add none.
			num = UnityEngine.Random.Range(0, 100);
			GameObject gameObject4 = null;
			if (num < 15)
			{
				gameObject4 = (UnityEngine.Object.Instantiate(vineFloor1, transform.position, transform.rotation) as GameObject);
				Quaternion rotation5 = gameObject4.transform.rotation;
				Vector3 eulerAngles9 = rotation5.eulerAngles;
				// Overlays get any whole-degree yaw from 0 to 359 plus the ±0.2 jitter, because
				// they need not line up with walls.
				eulerAngles9.y = UnityEngine.Random.Range(0, 360);
				rotation5.eulerAngles = eulerAngles9;
				gameObject4.transform.rotation = rotation5;
				Vector3 position11 = gameObject4.transform.position;
				position11.x += UnityEngine.Random.Range(-0.2f, 0.2f);
				gameObject4.transform.position = position11;
				Vector3 position12 = gameObject4.transform.position;
				position12.z += UnityEngine.Random.Range(-0.2f, 0.2f);
				gameObject4.transform.position = position12;
				gameObject4.transform.parent = transform;
			}
			else if (num < 30)
			{
				gameObject4 = (UnityEngine.Object.Instantiate(vineFloor2, transform.position, transform.rotation) as GameObject);
				Quaternion rotation6 = gameObject4.transform.rotation;
				Vector3 eulerAngles11 = rotation6.eulerAngles;
				eulerAngles11.y = UnityEngine.Random.Range(0, 360);
				rotation6.eulerAngles = eulerAngles11;
				gameObject4.transform.rotation = rotation6;
				Vector3 position13 = gameObject4.transform.position;
				position13.x += UnityEngine.Random.Range(-0.2f, 0.2f);
				gameObject4.transform.position = position13;
				Vector3 position14 = gameObject4.transform.position;
				position14.z += UnityEngine.Random.Range(-0.2f, 0.2f);
				gameObject4.transform.position = position14;
				gameObject4.transform.parent = transform;
			}
			else if (num < 45)
			{
				gameObject4 = (UnityEngine.Object.Instantiate(vineCeiling, transform.position, transform.rotation) as GameObject);
				Quaternion rotation7 = gameObject4.transform.rotation;
				Vector3 eulerAngles13 = rotation7.eulerAngles;
				eulerAngles13.y = UnityEngine.Random.Range(0, 360);
				rotation7.eulerAngles = eulerAngles13;
				gameObject4.transform.rotation = rotation7;
				Vector3 position15 = gameObject4.transform.position;
				position15.x += UnityEngine.Random.Range(-0.2f, 0.2f);
				gameObject4.transform.position = position15;
				Vector3 position16 = gameObject4.transform.position;
				position16.z += UnityEngine.Random.Range(-0.2f, 0.2f);
				gameObject4.transform.position = position16;
				gameObject4.transform.parent = transform;
			}
		}
		num = UnityEngine.Random.Range(0, 100);
		// 20% of tiles get a torch, turned to a multiple of 90 degrees like the wall pieces.
		if (num < 20)
		{
			GameObject gameObject5 = (UnityEngine.Object.Instantiate(torch, transform.position, transform.rotation) as GameObject);
			Quaternion rotation8 = gameObject5.transform.rotation;
			Vector3 eulerAngles15 = rotation8.eulerAngles;
			eulerAngles15.y = 90 * UnityEngine.Random.Range(0, 5);
			rotation8.eulerAngles = eulerAngles15;
			gameObject5.transform.rotation = rotation8;
			gameObject5.transform.parent = transform;
		}
		num = UnityEngine.Random.Range(0, 100);
		// Half of the tiles get one pillar-type piece. The second roll shares that half out:
		// Pillar 50%, PillarVines 10%, SkeletonSpike 10%, SkeletonSpike2 5%, AstronomyPuzzle 12%
		// and PillarPuzle 13% (87 to 99).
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
			// Parented before it moves. The offsets below set world position, so the order does
			// not change where it ends up.
			gameObject6.transform.parent = transform;
			int num13 = default(int);
			// Range(-1, 2) returns -1, 0 or 1, and the loop rerolls while it is 0, so the result
			// is -1 or 1.
			for (num13 = UnityEngine.Random.Range(-1, 2); num13 == 0; num13 = UnityEngine.Random.Range(-1, 2))
			{
			}
			Vector3 position17 = gameObject6.transform.position;
			// With the matching z step below, the piece lands on one of the four diagonal corners,
			// 0.4 units off the centre on each axis. For example, -1 and 1 give (-0.4, +0.4).
			position17.x += num13 * 0.4f;
			gameObject6.transform.position = position17;
			for (num13 = UnityEngine.Random.Range(-1, 2); num13 == 0; num13 = UnityEngine.Random.Range(-1, 2))
			{
			}
			Vector3 position18 = gameObject6.transform.position;
			position18.z += num13 * 0.4f;
			gameObject6.transform.position = position18;
			Quaternion rotation9 = gameObject6.transform.rotation;
			Vector3 eulerAngles17 = rotation9.eulerAngles;
			// The yaw is random from 0 to 359, set after the move, so it turns in place at its
			// corner.
			eulerAngles17.y = UnityEngine.Random.Range(0, 360);
			rotation9.eulerAngles = eulerAngles17;
			gameObject6.transform.rotation = rotation9;
		}
		num = UnityEngine.Random.Range(0, 100);
		GameObject gameObject7 = null;
		// Pot roll: pot1 0 to 14 (15%), pot3 15 to 29 (15%). The other 70% get no pot.
		if (num < 15)
		{
			gameObject7 = (UnityEngine.Object.Instantiate(pot1, transform.position, transform.rotation) as GameObject);
			Quaternion rotation10 = gameObject7.transform.rotation;
			Vector3 eulerAngles19 = rotation10.eulerAngles;
			eulerAngles19.y = UnityEngine.Random.Range(0, 360);
			rotation10.eulerAngles = eulerAngles19;
			gameObject7.transform.rotation = rotation10;
			gameObject7.transform.parent = transform;
		}
		else if (num < 30)
		{
			gameObject7 = (UnityEngine.Object.Instantiate(pot3, transform.position, transform.rotation) as GameObject);
			Quaternion rotation11 = gameObject7.transform.rotation;
			Vector3 eulerAngles21 = rotation11.eulerAngles;
			eulerAngles21.y = UnityEngine.Random.Range(0, 360);
			rotation11.eulerAngles = eulerAngles21;
			gameObject7.transform.rotation = rotation11;
			gameObject7.transform.parent = transform;
		}
	}

	public virtual void Update()
	{
	}
}
