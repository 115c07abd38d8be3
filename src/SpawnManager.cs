/*
 * Sets up and runs one level of a tooth-treatment scene. LevelSpawn reads the level from
 * ProgressManager and calls one Level_n method. That method chooses which instrument napkins
 * DentistsCabinet shows, picks random disease kinds for tooth indices 0–23, and records each kind
 * in its own index list. Update then watches TotalDeseases, which AddDeseaseInList and
 * RemoveDeseaseInList keep in step, to end the level or start the parts minigame, and it repeats a
 * voice alert after 7 idle seconds. MoveCameraToNext steps the camera through ToothsToZoom and can
 * start the water sequence. The particle helpers play short bursts on every tooth in the matching
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
	public Light lightTemp;

	public WaterHead waterHead;

	/// <summary>
	/// Set only at the end of LevelSpawn. Update does nothing until then, so its checks never see a
	/// half-built level.
	/// </summary>
	private bool wasStart;

	/// <summary>
	/// Chosen in MoveCameraToNext and replayed by ShowAlert. Until the first camera move it holds
	/// the enum default, Seal.
	/// </summary>
	private SpawnManager.alertType type;

	public bool canAlert;

	public bool emptyMode;

	public bool nonCariesMode;
	/// <summary>
	/// Seconds left before the next alert. Update and MoveCameraToNext reset it to 7, and Update
	/// counts it down each frame while canAlert is true.
	/// </summary>
	private float timeToNextAlert;

	/// <summary>
	/// Starts at 2. Level_n0 lowers it to 1 when it spawns its single caries tooth, and
	/// DereaseSyringePoints counts it down.
	/// </summary>
	[HideInInspector] public int SyringePoints = 2;
	public GameObject SyringeText;
	public Transform SalivasNapkin;
	public Transform SalivasInstrument;

	/// <summary>
	/// Level_n0 destroys one of the two indicators by which half of the mouth its caries tooth is
	/// in. GymParticlesStart tests each one before use so a destroyed one is skipped.
	/// </summary>
	public ParticleSystem Indicator1;

	public ParticleSystem Indicator2;

	public int SailCount;

	/// <summary>
	/// Captured once in Awake from DentistsCabinet.Instance, so that singleton must already be
	/// assigned when this Awake runs.
	/// </summary>
	private DentistsCabinet MainManager;

	[HideInInspector] public bool hasDamped;
	/// <summary>
	/// Seconds of water use counted by WaterDamping. The step ends once it passes 5.
	/// </summary>
	private float dampingAmount;
	/// <summary>
	/// Incremented on every MoveCameraToNext call. The water sequence can only start on the call
	/// where it equals exactly 4.
	/// </summary>
	private int countToDamping;
	/// <summary>
	/// Position in ToothsToZoom where the next search for an untreated tooth begins. It wraps to 0
	/// at the end of the list.
	/// </summary>
	private int nextIndex;

	/// <summary>
	/// Raised and lowered only through AddDeseaseInList and RemoveDeseaseInList. Update compares it
	/// with 0 and with CariesCounter + BrokenCounter.
	/// </summary>
	private int TotalDeseases;

	private int CariesCounter;

	private int BrokenCounter;

	private Vector3 newWaterPosition;

	public GameObject[] AnastesiaPoints;

	[HideInInspector] public int BlackToothsCount;

	/// <summary>
	/// Count of each disease kind. TryGetValue reads treat a missing kind as 0.
	/// </summary>
	public Dictionary<Disease, int> SpawnedDesease;

	public List<int> CariesIndexes;

	public List<int> GarbageIndexes;

	public List<int> GymIndexes;

	public List<int> BrokenIndexes;
	public List<int> YellowIndexes;

	/// <summary>
	/// Broken teeth are added first, then caries teeth in index order. MoveCameraToNext visits
	/// teeth in this order, skipping any listed in TreatedTooths.
	/// </summary>
	public List<int> ToothsToZoom;

	public List<int> TreatedTooths;

	public List<int> SealIndexes;

	public List<int> LightIndexes;

	public static SpawnManager Instance;

	public Transform NextNapkin;

	public Transform PrevNapkin;

	public Transform ImplantsNapkin;

	public Transform PartsNapkin;

	public SmellsCloud cloud1;

	public SmellsCloud cloud2;

	private bool isDone;

	private bool isPartsShown;

	private bool isBracketsShown;

	public List<Transform> LastInstruments;

	public List<Transform> BracketsNapkins;

	public List<Bacterium> Bacteriums;

	/// <summary>
	/// Handle of the running GymParticlesStart coroutine, kept so a new run or StopGymParticles can
	/// stop it.
	/// </summary>
	private IEnumerator gymParticles;

	private void Awake()
	{
		// Built here rather than in Start because the spawn calls made from LevelSpawn write into
		// it.
		this.SpawnedDesease = new Dictionary<Disease, int>();
		SpawnManager.Instance = this;
		this.MainManager = DentistsCabinet.Instance;
	}

	private void Start()
	{
		this.StartCoroutine(LevelSpawn());

		// Read once at Start. WaterStart later moves the water napkin to this spot, so
		// BracketsNapkins needs at least five entries.
		newWaterPosition = BracketsNapkins[4].GetComponent<GR_Alignment>().GetAlignedPosition();
	}

	/// <summary>
	/// Fills the mouth after one frame. It picks two black teeth from 0–19 (never 9, 10 or 11) and
	/// five broken teeth from 0–23. Each remaining tooth then gets a 1-in-3 chance of yellow and
	/// 1-in-3 of caries, and garbage goes on 2 of 3 eligible teeth. Each do-while redraws until the
	/// index is new and allowed, and it ends because enough candidates remain.
	/// </summary>
	private IEnumerator DelayedSpawn()
	{
		yield return null;

		for (int i = 0; i < 2; i++)
		{
			int spawnIndex = 0;

			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 20);
			}
			while (spawnIndex == 9 || spawnIndex == 10 || spawnIndex == 11 || GymIndexes.Contains(spawnIndex));

			GymIndexes.Add(spawnIndex);
		}

		MainManager.SpawnBlack(new[] { GymIndexes[0], GymIndexes[1] });

		for (int i = 0; i < 5; i++)
		{
			int spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 24);
			}
			while (GymIndexes.Contains(spawnIndex) || BrokenIndexes.Contains(spawnIndex));
			BrokenIndexes.Add(spawnIndex);
		}

		MainManager.SpawnBroken(new[] { BrokenIndexes[0], BrokenIndexes[1], BrokenIndexes[2], BrokenIndexes[3], BrokenIndexes[4] });

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || BrokenIndexes.Contains(i))
			{
				continue;
			}

			int spawnIndex = UnityEngine.Random.Range(0, 3);

			if (spawnIndex == 0)
			{
				MainManager.SpawnYellow(i);
				YellowIndexes.Add(i);
			}
			else if (spawnIndex == 1)
			{
				MainManager.SpawnCaries(i);
				CariesIndexes.Add(i);
			}
		}

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || YellowIndexes.Contains(i) || GarbageIndexes.Contains(i) || i == 9 || i == 10 || i == 22)
			{
				continue;
			}

			if (UnityEngine.Random.Range(0, 3) != 0)
			{
				MainManager.SpawnGarbage(i);
				GarbageIndexes.Add(i);
			}
		}
	}

	/// <summary>
	/// The one-frame wait lets other Start methods run before spawning. Levels 1–7 map to
	/// Level_n0–Level_n6, and any other value of 0 or less falls back to Level_n1. Above 7,
	/// Range(3, 8) gives 3–7, so for example level 9 plays one of Level_n2–Level_n6 at random.
	/// </summary>
	private IEnumerator LevelSpawn()
	{
		yield return null;

		var level = ProgressManager.GetLevel();
		if (level > 7) level = UnityEngine.Random.Range(3, 8);

		switch (level)
		{
			case 1:
				this.Level_n0();
				break;
			case 2:
				this.Level_n1();
				break;
			case 3:
				this.Level_n2();
				break;
			case 4:
				this.Level_n3();
				break;
			case 5:
				this.Level_n4();
				break;
			case 6:
				this.Level_n5();
				break;
			case 7:
				this.Level_n6();
				break;
			default:
				this.Level_n1();
				break;
		}

		// The copy is a separate dictionary, so treatments that later change SpawnedDesease leave
		// the buffered snapshot of spawned diseases as it was.
		var SpawnedDeseaseCopy = new Dictionary<Disease, int>(this.SpawnedDesease);
		BufferManager.SetVar(BufferManager.Vars.Deseases, SpawnedDeseaseCopy);

		wasStart = true;
	}

	/// <summary>
	/// Every level method calls this last, after adding its napkins to Napkins and to
	/// CameraAspectBehaviour.
	/// </summary>
	void ShowInstruments()
	{
		CameraAspectBehaviour.Instance.AspectReposition();
		MainManager.CashingNapkinsPosition();
		MainManager.ShowInstruments();
	}

	/// <summary>
	/// Sets up the probe, saliva, water and syringe napkins and spawns at most one caries tooth.
	/// Garbage goes on each eligible tooth with a 3-in-4 chance.
	/// </summary>
	public void Level_n0()
	{
		this.MainManager.WithoutYellow = true;

		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Probe, GR_Alignment.hAlignment.right, "top");
		this.MainManager.Napkins.Add(this.MainManager.Probe);
		this.MainManager.Probe.GetChild(0).GetComponent<Probe>().Cover();
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Probe.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.SalivaI);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.SalivaI.GetComponent<GR_Alignment>(), true);


		this.MainManager.Napkins.Add(this.MainManager.WaterStart);
		DentistsCabinet.Instance.WaterStart.GetChild(0).GetComponent<Water>().Cover();
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.WaterStart.GetComponent<GR_Alignment>(), false);

		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Syringe, GR_Alignment.hAlignment.left, "bottom");
		this.MainManager.Napkins.Add(this.MainManager.Syringe);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Syringe.GetComponent<GR_Alignment>(), false);
		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().Cover();
		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().BlackToothMode = false;

		// Each eligible tooth has a 1-in-4 chance. The break after the first hit caps caries at
		// one tooth, and there can be none if every roll misses. Indexes 11, 22 and 23 are never
		// chosen.
		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || BrokenIndexes.Contains(i) || i == 11 || i == 22 || i == 23)
			{
				continue;
			}

			int spawnIndex = UnityEngine.Random.Range(0, 4);

			if (spawnIndex == 1)
			{
				CariesCounter++;
				this.MainManager.SpawnCaries(i);
				ToothsToZoom.Add(i);
				CariesIndexes.Add(i);
				SailCount = ToothsToZoom.Count;

				// A caries tooth at index 0–12 keeps Indicator1 and destroys Indicator2. Indexes
				// 13–21 do the reverse, so only the indicator for that half stays.
				if (i >= 0 && i <= 12)
				{
					Destroy(Indicator2.gameObject);
				}
				else
				{
					Destroy(Indicator1.gameObject);
				}

				SyringePoints = 1;

				break;
			}
		}

		// Teeth 9, 10 and 22 and any yellow or gym tooth are skipped. Every other tooth, even the
		// caries tooth, gets garbage unless Range(0, 4) returns 0.
		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || YellowIndexes.Contains(i) || GarbageIndexes.Contains(i) || i == 9 || i == 10 || i == 22)
			{
				continue;
			}

			if (UnityEngine.Random.Range(0, 4) != 0)
			{
				this.MainManager.SpawnGarbageOnly(i);
				GarbageIndexes.Add(i);
			}
		}


		ShowInstruments();
	}
	/// <summary>
	/// Turns on emptyMode and nonCariesMode, so Update can only end this level when TotalDeseases
	/// reaches 0 and never starts the parts minigame. No teeth are spawned here, and the dandruff
	/// and water instruments start deactivated.
	/// </summary>
	public void Level_n1()
	{
		foreach (var bacterium in this.Bacteriums)
		{
			bacterium.Init();
		}

		this.nonCariesMode = true;
		this.MainManager.WithoutYellow = true;
		this.emptyMode = true;

		this.MainManager.Napkins.Add(this.MainManager.SalivaI);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.SalivaI.GetComponent<GR_Alignment>(), true);


		this.MainManager.Napkins.Add(this.MainManager.Dandruff);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Dandruff.GetComponent<GR_Alignment>(), true);
		this.MainManager.Dandruff.GetChild(0).GetComponent<Dandruff>().Deactivate();

		this.MainManager.Napkins.Add(this.MainManager.WaterStart);
		DentistsCabinet.Instance.WaterStart.GetChild(0).GetComponent<Water>().Deactivate();
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.WaterStart.GetComponent<GR_Alignment>(), false);

		ShowInstruments();
	}

	/// <summary>
	/// nonCariesMode level with one black tooth, yellow teeth and garbage, and no caries or broken
	/// teeth. BlackToothMode lets the syringe work on the black tooth.
	/// </summary>
	public void Level_n2()
	{
		this.MainManager.WithoutYellow = false;
		this.nonCariesMode = true;

		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Probe, GR_Alignment.hAlignment.right, "top");
		this.MainManager.Napkins.Add(this.MainManager.Probe);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Probe.GetComponent<GR_Alignment>(), true);


		this.MainManager.Napkins.Add(this.MainManager.SalivaI);
		this.MainManager.SalivaI.GetChild(0).GetComponent<SalivaTube>().CanShowNext = true;
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.SalivaI.GetComponent<GR_Alignment>(), true);


		this.MainManager.Napkins.Add(this.MainManager.Toothbrush);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Toothbrush.GetComponent<GR_Alignment>(), false);


		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Syringe, GR_Alignment.hAlignment.left, "bottom");
		this.MainManager.Napkins.Add(this.MainManager.Syringe);
		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().BlackToothMode = true;
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Syringe.GetComponent<GR_Alignment>(), false);

		// A one-pass loop drawing from 0–19 and rejecting 9, 10 and 11, matching the black-tooth
		// draws of the later levels.
		for (int i = 0; i < 1; i++)
		{
			var spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 20);
			}
			while (spawnIndex == 9 || spawnIndex == 10 || spawnIndex == 11 || GymIndexes.Contains(spawnIndex));

			GymIndexes.Add(spawnIndex);
		}

		this.MainManager.SpawnBlack(new[] { GymIndexes[0] });
		BlackToothsCount = 1;

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || BrokenIndexes.Contains(i) || i == 11 || i == 22 || i == 23)
			{
				continue;
			}

			// Only a roll of 2 spawns yellow, so each eligible tooth has a 1-in-3 chance.
			int spawnIndex = UnityEngine.Random.Range(0, 3);

			if (spawnIndex == 2)
			{
				this.MainManager.SpawnYellow(i);
				YellowIndexes.Add(i);
			}
		}

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || YellowIndexes.Contains(i) || GarbageIndexes.Contains(i) || i == 9 || i == 10 || i == 22)
			{
				continue;
			}

			// Yellow teeth were spawned first and are skipped here. The others get garbage with a
			// 2-in-3 chance.
			if (UnityEngine.Random.Range(0, 3) != 0)
			{
				this.MainManager.SpawnGarbage(i);
				GarbageIndexes.Add(i);
			}
		}

		ShowInstruments();
	}

	/// <summary>
	/// First level with caries and broken teeth, so nonCariesMode is false. Update starts the parts
	/// minigame once only these remain. The syringe starts deactivated, and BlackToothMode is off
	/// because no black teeth are spawned.
	/// </summary>
	public void Level_n3()
	{
		foreach (var bacterium in this.Bacteriums)
		{
			bacterium.Init();
		}

		cloud1.Init();
		cloud2.Init();


		this.MainManager.WithoutYellow = false;
		this.nonCariesMode = false;

		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Probe, GR_Alignment.hAlignment.right, "top");
		this.MainManager.Napkins.Add(this.MainManager.Probe);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Probe.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.Dandruff);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Dandruff.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.SalivaI);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.SalivaI.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.Toothbrush);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Toothbrush.GetComponent<GR_Alignment>(), false);


		this.MainManager.Napkins.Add(this.MainManager.Spray);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Spray.GetComponent<GR_Alignment>(), false);


		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Syringe, GR_Alignment.hAlignment.left, "bottom");
		this.MainManager.Napkins.Add(this.MainManager.Syringe);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Syringe.GetComponent<GR_Alignment>(), false);

		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().Deactivate();
		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().BlackToothMode = false;

		// Two broken teeth from 0–21, since 22 and 23 are rejected. Each also goes into
		// ToothsToZoom so the camera visits it.
		for (int i = 0; i < 2; i++)
		{
			var spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 24);
			}
			while (GymIndexes.Contains(spawnIndex) || BrokenIndexes.Contains(spawnIndex) || spawnIndex == 22 || spawnIndex == 23);
			BrokenIndexes.Add(spawnIndex);
			ToothsToZoom.Add(spawnIndex);
		}

		this.MainManager.SpawnBroken(new[] { BrokenIndexes[0], BrokenIndexes[1] });
		// Matches the two broken teeth above. Update uses it in the CariesCounter + BrokenCounter
		// threshold.
		this.BrokenCounter = 2;

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || BrokenIndexes.Contains(i) || i == 22 || i == 23)
			{
				continue;
			}

			// Roll 1 (1 in 4) gives caries and roll 2 (1 in 4) gives yellow. Otherwise the tooth
			// is left clear.
			int spawnIndex = UnityEngine.Random.Range(0, 4);

			if (spawnIndex == 1)
			{
				this.CariesCounter++;
				this.MainManager.SpawnCaries(i);
				ToothsToZoom.Add(i);

				CariesIndexes.Add(i);
				// Updated only when a caries tooth is added, so it ends up equal to the
				// ToothsToZoom count after the last caries tooth.
				SailCount = ToothsToZoom.Count;
			}
			else if (spawnIndex == 2)
			{
				this.MainManager.SpawnYellow(i);
				YellowIndexes.Add(i);
			}
		}

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || YellowIndexes.Contains(i) || GarbageIndexes.Contains(i) || i == 9 || i == 10 || i == 22)
			{
				continue;
			}

			if (UnityEngine.Random.Range(0, 4) != 0)
			{
				this.MainManager.SpawnGarbageOnly(i);
				GarbageIndexes.Add(i);
			}
		}

		ShowInstruments();
	}

	/// <summary>
	/// Three black teeth, two broken teeth, and caries or yellow on every other eligible tooth.
	/// Garbage uses SpawnGarbageOnly with a 3-in-4 chance.
	/// </summary>
	public void Level_n4()
	{
		foreach (var bacterium in this.Bacteriums)
		{
			bacterium.Init();
		}

		cloud1.Init();
		cloud2.Init();

		this.MainManager.WithoutYellow = false;
		this.nonCariesMode = false;

		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Probe, GR_Alignment.hAlignment.right, "top");
		this.MainManager.Napkins.Add(this.MainManager.Probe);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Probe.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.Dandruff);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Dandruff.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.SalivaI);
		this.MainManager.SalivaI.GetChild(0).GetComponent<SalivaTube>().CanShowNext = true;
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.SalivaI.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.Toothbrush);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Toothbrush.GetComponent<GR_Alignment>(), false);


		this.MainManager.Napkins.Add(this.MainManager.Spray);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Spray.GetComponent<GR_Alignment>(), false);


		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Syringe, GR_Alignment.hAlignment.left, "bottom");
		this.MainManager.Napkins.Add(this.MainManager.Syringe);
		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().BlackToothMode = true;
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Syringe.GetComponent<GR_Alignment>(), false);

		for (int i = 0; i < 3; i++)
		{
			int spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 20);
			}
			while (spawnIndex == 9 || spawnIndex == 10 || spawnIndex == 11 || GymIndexes.Contains(spawnIndex));

			GymIndexes.Add(spawnIndex);
		}

		this.MainManager.SpawnBlack(new[] { GymIndexes[0], GymIndexes[1], GymIndexes[2] });
		this.BlackToothsCount = 3;

		for (int i = 0; i < 2; i++)
		{
			int spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 24);
			}
			while (GymIndexes.Contains(spawnIndex) || BrokenIndexes.Contains(spawnIndex) || spawnIndex == 22 || spawnIndex == 23);
			BrokenIndexes.Add(spawnIndex);
			ToothsToZoom.Add(spawnIndex);
		}

		this.MainManager.SpawnBroken(new[] { BrokenIndexes[0], BrokenIndexes[1] });
		this.BrokenCounter = 2;

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || BrokenIndexes.Contains(i) || i == 22 || i == 23)
			{
				continue;
			}

			// Range(0, 2) returns only 0 or 1, so each eligible tooth is exactly one of caries or
			// yellow, with equal odds.
			int spawnIndex = UnityEngine.Random.Range(0, 2);

			if (spawnIndex == 1)
			{
				this.CariesCounter++;
				this.MainManager.SpawnCaries(i);
				ToothsToZoom.Add(i);

				CariesIndexes.Add(i);
				SailCount = ToothsToZoom.Count;
			}

			else if (spawnIndex == 0)
			{
				this.MainManager.SpawnYellow(i);
				YellowIndexes.Add(i);
			}
		}

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || YellowIndexes.Contains(i) || GarbageIndexes.Contains(i) || i == 9 || i == 10 || i == 22)
			{
				continue;
			}

			if (UnityEngine.Random.Range(0, 4) != 0)
			{
				this.MainManager.SpawnGarbageOnly(i);
				GarbageIndexes.Add(i);
			}
		}

		ShowInstruments();
	}

	/// <summary>
	/// Four black and four broken teeth. Each remaining eligible tooth rolls 1 for caries, 0 for
	/// yellow and 2 for neither. Garbage uses SpawnGarbage with a 3-in-4 chance.
	/// </summary>
	public void Level_n5()
	{
		foreach (var bacterium in this.Bacteriums)
		{
			bacterium.Init();
		}

		cloud1.Init();
		cloud2.Init();

		this.MainManager.WithoutYellow = false;
		this.nonCariesMode = false;

		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Probe, GR_Alignment.hAlignment.right, "top");
		this.MainManager.Napkins.Add(this.MainManager.Probe);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Probe.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.Dandruff);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Dandruff.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.SalivaI);
		this.MainManager.SalivaI.GetChild(0).GetComponent<SalivaTube>().CanShowNext = true;
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.SalivaI.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.Toothbrush);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Toothbrush.GetComponent<GR_Alignment>(), false);


		this.MainManager.Napkins.Add(this.MainManager.Spray);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Spray.GetComponent<GR_Alignment>(), false);


		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Syringe, GR_Alignment.hAlignment.left, "bottom");
		this.MainManager.Napkins.Add(this.MainManager.Syringe);
		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().BlackToothMode = true;
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Syringe.GetComponent<GR_Alignment>(), false);

		// Four distinct draws from the 17 allowed indexes in 0–19. The broken-tooth draw below
		// then rejects these teeth.
		for (int i = 0; i < 4; i++)
		{
			int spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 20);
			}
			while (spawnIndex == 9 || spawnIndex == 10 || spawnIndex == 11 || GymIndexes.Contains(spawnIndex));

			GymIndexes.Add(spawnIndex);
		}

		this.MainManager.SpawnBlack(new[] { GymIndexes[0], GymIndexes[1], GymIndexes[2], GymIndexes[3] });
		this.BlackToothsCount = 4;

		for (int i = 0; i < 4; i++)
		{
			int spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 24);
			}
			while (GymIndexes.Contains(spawnIndex) || BrokenIndexes.Contains(spawnIndex) || spawnIndex == 22 || spawnIndex == 23);
			BrokenIndexes.Add(spawnIndex);
			ToothsToZoom.Add(spawnIndex);
		}

		this.MainManager.SpawnBroken(new[] { BrokenIndexes[0], BrokenIndexes[1], BrokenIndexes[2], BrokenIndexes[3] });
		this.BrokenCounter = 4;

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || BrokenIndexes.Contains(i) || i == 22 || i == 23)
			{
				continue;
			}

			int spawnIndex = UnityEngine.Random.Range(0, 3);

			if (spawnIndex == 1)
			{
				this.CariesCounter++;
				this.MainManager.SpawnCaries(i);
				ToothsToZoom.Add(i);
				CariesIndexes.Add(i);
				SailCount = ToothsToZoom.Count;
			}
			if (spawnIndex == 0)
			{
				this.MainManager.SpawnYellow(i);
				YellowIndexes.Add(i);
			}
		}

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || YellowIndexes.Contains(i) || GarbageIndexes.Contains(i) || i == 9 || i == 10 || i == 22)
			{
				continue;
			}

			if (UnityEngine.Random.Range(0, 4) != 0)
			{
				this.MainManager.SpawnGarbage(i);
				GarbageIndexes.Add(i);
			}
		}

		ShowInstruments();
	}
	/// <summary>
	/// Hardest setup: five black teeth, four broken teeth, and caries or yellow at even odds on
	/// every other eligible tooth.
	/// </summary>
	public void Level_n6()
	{
		foreach (var bacterium in this.Bacteriums)
		{
			bacterium.Init();
		}

		cloud1.Init();
		cloud2.Init();

		this.MainManager.WithoutYellow = false;
		this.nonCariesMode = false;

		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Probe, GR_Alignment.hAlignment.right, "top");
		this.MainManager.Napkins.Add(this.MainManager.Probe);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Probe.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.Dandruff);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Dandruff.GetComponent<GR_Alignment>(), true);


		this.MainManager.Napkins.Add(this.MainManager.SalivaI);
		this.MainManager.SalivaI.GetChild(0).GetComponent<SalivaTube>().CanShowNext = true;
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.SalivaI.GetComponent<GR_Alignment>(), true);

		this.MainManager.Napkins.Add(this.MainManager.Toothbrush);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Toothbrush.GetComponent<GR_Alignment>(), false);

		this.MainManager.Napkins.Add(this.MainManager.Spray);
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Spray.GetComponent<GR_Alignment>(), false);

		this.MainManager.ChangeNapkinAlignmentPosition(this.MainManager.Syringe, GR_Alignment.hAlignment.left, "bottom");
		this.MainManager.Napkins.Add(this.MainManager.Syringe);
		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().BlackToothMode = true;
		CameraAspectBehaviour.Instance.AddNapkin(this.MainManager.Syringe.GetComponent<GR_Alignment>(), false);

		for (int i = 0; i < 5; i++)
		{
			int spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 20);
			}
			while (spawnIndex == 9 || spawnIndex == 10 || spawnIndex == 11 || GymIndexes.Contains(spawnIndex));

			GymIndexes.Add(spawnIndex);
		}

		this.MainManager.SpawnBlack(new[] { GymIndexes[0], GymIndexes[1], GymIndexes[2], GymIndexes[3], GymIndexes[4] });
		this.BlackToothsCount = 5;

		for (int i = 0; i < 4; i++)
		{
			int spawnIndex = 0;
			do
			{
				spawnIndex = UnityEngine.Random.Range(0, 24);
			}
			while (GymIndexes.Contains(spawnIndex) || BrokenIndexes.Contains(spawnIndex) || spawnIndex == 22 || spawnIndex == 23);
			BrokenIndexes.Add(spawnIndex);
			ToothsToZoom.Add(spawnIndex);
		}

		this.MainManager.SpawnBroken(new[] { BrokenIndexes[0], BrokenIndexes[1], BrokenIndexes[2], BrokenIndexes[3] });
		this.BrokenCounter = 4;

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || BrokenIndexes.Contains(i) || i == 22 || i == 23)
			{
				continue;
			}

			int spawnIndex = UnityEngine.Random.Range(0, 2);

			if (spawnIndex == 1)
			{
				this.CariesCounter++;
				this.MainManager.SpawnCaries(i);
				ToothsToZoom.Add(i);
				CariesIndexes.Add(i);
				SailCount = ToothsToZoom.Count;
			}
			if (spawnIndex == 0)
			{
				this.MainManager.SpawnYellow(i);
				YellowIndexes.Add(i);
			}
		}

		for (int i = 0; i < 24; i++)
		{
			if (GymIndexes.Contains(i) || YellowIndexes.Contains(i) || GarbageIndexes.Contains(i) || i == 9 || i == 10 || i == 22)
			{
				continue;
			}

			if (UnityEngine.Random.Range(0, 4) != 0)
			{
				this.MainManager.SpawnGarbage(i);
				GarbageIndexes.Add(i);
			}
		}

		ShowInstruments();
	}

	private void Update()
	{
		if (!wasStart) return;
		
		// For nonCariesMode levels the level ends once every disease is removed. Instruments hide
		// at once, and the saliva napkin follows 2.5 s later. isDone keeps this to one run.
		if (!isDone && TotalDeseases == 0 && nonCariesMode)
		{
			isDone = true;

			this.MainManager.HideInstruments();

			DOVirtual.DelayedCall(2.5f, () =>
			{
				HideSaliva();
			});
		}
		else if (!isPartsShown && TotalDeseases == (CariesCounter + BrokenCounter) && !emptyMode && !nonCariesMode)
		{
			isPartsShown = true;

			this.StartPartsMinigame();
		}

		if (Input.GetKeyDown(KeyCode.Y))
		{
			print(TotalDeseases);
		}

		if (canAlert)
		{
			// Any press, hold or release of the left mouse button restarts the 7 s countdown, so
			// alerts play only after 7 s with no input.
			if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
			{
				this.timeToNextAlert = 7;
			}
		}

		if (canAlert)
		{
			this.timeToNextAlert -= Time.deltaTime;

			// The timer resets before the alert, so with no input the alert repeats every 7 s
			// until canAlert goes false.
			if (this.timeToNextAlert < 0)
			{
				this.timeToNextAlert = 7;
				this.ShowAlert(type);
			}
		}
	}

	/// <summary>
	/// Switches off BlackToothMode, plays a voice line, takes the syringe out of Napkins and
	/// activates it, then hides the instruments. The nested delays hide SyringeText 5 s after the
	/// call.
	/// </summary>
	public void StartPartsMinigame()
	{
		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().BlackToothMode = false;

		AudioController.ReleaseSounds();
		AudioController.PlaySound("hp-33");
		this.MainManager.Napkins.Remove(this.MainManager.Syringe);

		this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().Activate();

		DOVirtual.DelayedCall(2.5f, () =>
		{
			DOVirtual.DelayedCall(2.5f, () =>
			{
				SyringeText.SetActive(false);
			});
		});

		this.MainManager.HideInstruments();
	}

	/// <summary>
	/// Marks a tooth as done without removing it from ToothsToZoom. MoveCameraToNext compares the
	/// two lists' counts and skips listed teeth.
	/// </summary>
	public void RemoveToothToZoom(int toothIndex)
	{
		TreatedTooths.Add(toothIndex);
	}

	/// <summary>
	/// Returns when nothing is queued or the counts show every tooth treated. Otherwise it scans
	/// forward from nextIndex, wrapping at the end, to the first untreated tooth. It then pans the
	/// camera there over 2 s, keeping the camera's z.
	/// </summary>
	public void MoveCameraToNext()
	{
		if (ToothsToZoom.Count <= 0) return;
		if (TreatedTooths.Count == ToothsToZoom.Count) return;

		timeToNextAlert = 7;
		while (TreatedTooths.Contains(ToothsToZoom[nextIndex]))
		{
			nextIndex++;

			if (nextIndex > ToothsToZoom.Count - 1)
			{
				nextIndex = 0;
			}
		}

		Vector3 newPos = new Vector3(MainManager.Tooths[ToothsToZoom[nextIndex]].transform.position.x, MainManager.Tooths[ToothsToZoom[nextIndex]].transform.position.y, Camera.main.transform.position.z);
		Camera.main.transform.DOMove(newPos, 2f);

		// Alert priority is seal, then light, then caries. Anything else is a missing part, so a
		// broken tooth gets Part.
		if (SealIndexes.Contains(ToothsToZoom[nextIndex])) type = alertType.Seal;
		else if (LightIndexes.Contains(ToothsToZoom[nextIndex])) type = alertType.Light;
		else if (CariesIndexes.Contains(ToothsToZoom[nextIndex]))
		{

			type = alertType.Caries;
		}
		else
		{

			type = alertType.Part;
		}

		countToDamping++;
		// Moving past the chosen tooth means the next call starts after it instead of choosing it
		// again.
		nextIndex++;

		if (nextIndex > ToothsToZoom.Count - 1)
		{
			nextIndex = 0;
		}

		// countToDamping passes 4 only once, so the water step can start only on the fourth call,
		// and only if more than two teeth are still untreated. Example: 6 queued and 3 treated
		// gives 3 > 2, so water starts. With 4 treated it never starts.
		if (countToDamping == 4 && (ToothsToZoom.Count - TreatedTooths.Count) > 2)
		{
			this.MainManager.Water.GetChild(0).GetComponent<Water>().SetNapkinFields();
			WaterStart();

			// Paired with lightTemp.TempEnable in WaterEnd, so the light stays off for the water
			// step.
			this.lightTemp.TempDisable();
		}
	}

	/// <summary>
	/// Alert kinds chosen in MoveCameraToNext. ShowAlert plays one voice line for each.
	/// </summary>
	private enum alertType
	{
		Seal,
		Light,
		Caries,
		Part
	}

	/// <summary>
	/// Releases whatever sound is playing before starting the line for this alert kind, so alerts
	/// do not overlap.
	/// </summary>
	private void ShowAlert(SpawnManager.alertType type)
	{
		switch (type)
		{
			case SpawnManager.alertType.Seal:
				AudioController.ReleaseSounds();
				AudioController.PlaySound("hp-38");
				break;
			case SpawnManager.alertType.Light:
				AudioController.ReleaseSounds();
				AudioController.PlaySound("hp-37");
				break;
			case SpawnManager.alertType.Caries:
				AudioController.ReleaseSounds();
				AudioController.PlaySound("hp-35");
				break;
			case SpawnManager.alertType.Part:
				AudioController.ReleaseSounds();
				AudioController.PlaySound("hp-36");
				break;
			default:
				break;
		}
	}

	public void ShowCariesInstruments()
	{
	}

	/// <summary>
	/// The water instrument appears only when caries plus partless teeth exceed 5, the same test
	/// WaterEnd uses. The tooth-parts instrument appears only when a partless tooth exists. Each
	/// shown instrument eases to its aligned position over 2 s.
	/// </summary>
	public void ShowMinigame()
	{
		this.MainManager.Drill.gameObject.SetActive(true);

		if (GetDiseaseCount(Disease.Caries) + GetDiseaseCount(Disease.Partless) > 5) this.MainManager.Water.gameObject.SetActive(true);

		this.MainManager.Lighter.gameObject.SetActive(true);
		this.MainManager.Glass.gameObject.SetActive(true);
		this.MainManager.Sailprobe.gameObject.SetActive(true);

		if (GetDiseaseCount(Disease.Partless) > 0) this.MainManager.Toothparts.gameObject.SetActive(true);

		this.MainManager.Drill.DOMove(this.MainManager.Drill.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);

		if (GetDiseaseCount(Disease.Caries) + GetDiseaseCount(Disease.Partless) > 5) this.MainManager.Water.DOMove(this.MainManager.Water.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);
		
		this.MainManager.Lighter.DOMove(this.MainManager.Lighter.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);
		this.MainManager.Glass.DOMove(this.MainManager.Glass.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);
		this.MainManager.Sailprobe.DOMove(this.MainManager.Sailprobe.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);

		if (GetDiseaseCount(Disease.Partless) > 0) this.MainManager.Toothparts.DOMove(this.MainManager.Toothparts.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);
	}

	/// <summary>
	/// The first three entries slide off to x = -14 and the rest to x = 14 over 3 s. After the
	/// slide, the child of entry 5 is hidden, so at least six entries are needed.
	/// </summary>
	public void HideLastInstruments()
	{
		for (var i = 0; i < LastInstruments.Count; i++)
		{
			if (i < 3) LastInstruments[i].DOMoveX(-14, 3f).SetEase(Ease.InCubic);
			else LastInstruments[i].DOMoveX(14, 3f).SetEase(Ease.InCubic);
		}

		DOVirtual.DelayedCall(3, () =>
		{
			SpawnManager.Instance.LastInstruments[5].GetChild(0).gameObject.SetActive(false);

			if (AudioController.IsSoundPlaying("Plombozaz")) AudioController.StopSound("Plombozaz");
		});
	}

	/// <summary>
	/// The saliva instrument is ejected only when the napkin's 2.5 s tween completes, not when it
	/// starts.
	/// </summary>
	public void HideSaliva()
	{
		this.SalivasNapkin.DOMove(this.SalivasNapkin.GetComponent<GR_Alignment>().GetAlignedPosition(), 2.5f).SetEase(Ease.OutCirc).OnComplete(() => this.SalivasInstrument.GetComponent<SalivaTube>().Edject());
	}

	/// <summary>
	/// Runs once. Each bracket napkin eases to its aligned position over 2.5 s, with sounds at 1.2
	/// s and 2.5 s, and the lighter's first child is hidden at once.
	/// </summary>
	public void ShowBrackets()
	{
		if (isBracketsShown) return;

		DOVirtual.DelayedCall(1.2f, () => AudioController.PlaySound("Poyav instrym"));

		isBracketsShown = true;

		for (var i = 0; i < BracketsNapkins.Count; i++)
		{
			BracketsNapkins[i].DOMove(BracketsNapkins[i].GetComponent<GR_Alignment>().GetAlignedPosition(), 2.5f).SetEase(Ease.OutCirc);
		}

		DOVirtual.DelayedCall(2.5f, () =>
		{
			AudioController.ReleaseSounds();
			AudioController.PlaySound("hp-42");
		});

		DentistsCabinet.Instance.Lighter.GetChild(0).gameObject.SetActive(false);
	}

	/// <summary>
	/// Sends each bracket napkin back to its StartPosition. isBracketsShown stays true, so
	/// ShowBrackets cannot show them again.
	/// </summary>
	public void HideBrackets()
	{
		for (var i = 0; i < BracketsNapkins.Count; i++)
		{
			BracketsNapkins[i].DOMove(BracketsNapkins[i].GetComponent<GR_Alignment>().StartPosition, 2.5f).SetEase(Ease.OutCirc);
		}
	}

	public void RemoveGym(int toothIndex)
	{
		// Particles stop while the tooth is still in GymIndexes. Removing it first would leave
		// that tooth's particles playing, because StopGymParticles only reaches listed teeth.
		StopGymParticles();

		GymIndexes.Remove(toothIndex);

		// In a nonCariesMode level the syringe is deactivated once the last gym tooth is removed.
		if (GymIndexes.Count == 0 && this.nonCariesMode)
		{
			this.MainManager.Syringe.GetChild(0).GetComponent<Syringe>().Deactivate();
		}
	}

	public void SmellsBegin()
	{
		DOVirtual.DelayedCall(1f, () =>
		{
			this.cloud1.Begin();
			this.cloud2.Begin();
		});
	}

	public void PlayGymParticles(bool mode)
	{
		// The run still going is stopped, so its delayed Stop cannot cut this run's particles short.
		if (gymParticles != null)
			StopCoroutine(gymParticles);
		//Stop play delayed coroutine

		gymParticles = GymParticlesStart(mode);
		StartCoroutine(gymParticles);
		//StartCoroutine to disable particles on some amount of time 
		//delayed here
	}

	/// <summary>
	/// With mode true, the gym-tooth particles play for 3 s. With mode false, whichever indicators
	/// were not destroyed play for 3 s. The lists are read again after the wait, so teeth removed
	/// in between are not stopped here.
	/// </summary>
	private IEnumerator GymParticlesStart(bool mode)
	{
		if (mode)
		{
			for (var i = 0; i < GymIndexes.Count; i++)
			{
				MainManager.GymParticlesPull[GymIndexes[i]].GetComponent<ParticleSystem>().Play();
			}

			yield return new WaitForSeconds(3f);

			for (var i = 0; i < GymIndexes.Count; i++)
			{
				MainManager.GymParticlesPull[GymIndexes[i]].GetComponent<ParticleSystem>().Stop();
			}
		}
		else
		{
			if (Indicator1) Indicator1.Play();
			if (Indicator2) Indicator2.Play();
			yield return new WaitForSeconds(3f);
			if (Indicator1) Indicator1.Stop();
			if (Indicator2) Indicator2.Stop();
		}
	}

	public void StopGymParticles()
	{
		for (var i = 0; i < GymIndexes.Count; i++)
		{
			MainManager.GymParticlesPull[GymIndexes[i]].GetComponent<ParticleSystem>().Stop();
		}

		if (gymParticles != null)
			StopCoroutine(gymParticles);
	}

	/// <summary>
	/// Deactivating the tooth's seal particle object takes it out of later runs, because the light
	/// loops act only on active objects.
	/// </summary>
	public void RemoveLightParticles(int toothIndex)
	{
		StopCoroutine(LightParticlesStart());
		DentistsCabinet.Instance.SealParticlesPull[toothIndex].SetActive(false);
	}

	public void PlayLightParticles()
	{
		StopCoroutine(LightParticlesStart());
		//Stop play delayed coroutine

		StartCoroutine(LightParticlesStart());
		//StartCoroutine to disable particles on some amount of time 
		//delayed here
	}

	/// <summary>
	/// Plays every active seal particle object for 3 s, then stops those still active.
	/// </summary>
	private IEnumerator LightParticlesStart()
	{
		for (var i = 0; i < DentistsCabinet.Instance.SealParticlesPull.Count; i++)
		{
			if (DentistsCabinet.Instance.SealParticlesPull[i].activeSelf)
			{
				DentistsCabinet.Instance.SealParticlesPull[i].GetComponent<ParticleSystem>().Play();
			}
		}

		yield return new WaitForSeconds(3f);

		for (var i = 0; i < DentistsCabinet.Instance.SealParticlesPull.Count; i++)
		{
			if (DentistsCabinet.Instance.SealParticlesPull[i].activeSelf)
			{
				DentistsCabinet.Instance.SealParticlesPull[i].GetComponent<ParticleSystem>().Stop();
			}
		}
	}

	public void StopLightParticles()
	{
		StopCoroutine(LightParticlesStart());
		//Stop play delayed coroutine

		for (var i = 0; i < DentistsCabinet.Instance.SealParticlesPull.Count; i++)
		{
			if (DentistsCabinet.Instance.SealParticlesPull[i].activeSelf)
			{
				DentistsCabinet.Instance.SealParticlesPull[i].GetComponent<ParticleSystem>().Stop();
			}
		}
	}

	/// <summary>
	/// The caries stage is over. Stopping before the removal means this tooth's particles are
	/// stopped too, and the tooth moves to SealIndexes, so the alert for it becomes Seal.
	/// </summary>
	public void RemoveCaries(int toothIndex)
	{
		StopCariesParticles();

		CariesIndexes.Remove(toothIndex);
		SealIndexes.Add(toothIndex);
	}

	public void PlayCariesParticles()
	{
		StopCoroutine(CariesParticlesStart());
		//Stop play delayed coroutine

		StartCoroutine(CariesParticlesStart());
		//StartCoroutine to disable particles on some amount of time 
		//delayed here
	}

	private IEnumerator CariesParticlesStart()
	{
		for (var i = 0; i < CariesIndexes.Count; i++)
		{
			MainManager.CariesParticlesPull[CariesIndexes[i]].GetComponent<ParticleSystem>().Play();
		}

		yield return new WaitForSeconds(3f);

		for (var i = 0; i < CariesIndexes.Count; i++)
		{
			MainManager.CariesParticlesPull[CariesIndexes[i]].GetComponent<ParticleSystem>().Stop();
		}
	}

	/// <summary>
	/// Second stage of the same chain: the tooth moves from SealIndexes to LightIndexes, so
	/// MoveCameraToNext now reports Light for it.
	/// </summary>
	public void RemoveSeal(int toothIndex)
	{
		StopCariesParticles();
		SealIndexes.Remove(toothIndex);
		LightIndexes.Add(toothIndex);
	}

	public void PlaySealParticles()
	{
		StopCariesParticles();
		StopCoroutine(SealParticlesStart());
		//Stop play delayed coroutine

		StartCoroutine(SealParticlesStart());
		//StartCoroutine to disable particles on some amount of time 
		//delayed here
	}

	/// <summary>
	/// Seal teeth use the same CariesParticlesPull entries as caries teeth and play for 2 s instead
	/// of 3.
	/// </summary>
	private IEnumerator SealParticlesStart()
	{
		for (var i = 0; i < SealIndexes.Count; i++)
		{
			MainManager.CariesParticlesPull[SealIndexes[i]].GetComponent<ParticleSystem>().Play();
		}

		yield return new WaitForSeconds(2f);

		for (var i = 0; i < SealIndexes.Count; i++)
		{
			MainManager.CariesParticlesPull[SealIndexes[i]].GetComponent<ParticleSystem>().Stop();
		}
	}

	public void StopSealParticles()
	{
		StopCoroutine(SealParticlesStart());
		//Stop play delayed coroutine

		for (var i = 0; i < SealIndexes.Count; i++)
		{
			MainManager.CariesParticlesPull[SealIndexes[i]].GetComponent<ParticleSystem>().Stop();
		}
	}

	public void StopCariesParticles()
	{
		StopCoroutine(CariesParticlesStart());
		//Stop play delayed coroutine
		for (var i = 0; i < CariesIndexes.Count; i++)
		{
			MainManager.CariesParticlesPull[CariesIndexes[i]].GetComponent<ParticleSystem>().Stop();
		}
	}

	/// <summary>
	/// After the removal the remaining garbage particles replay for 1 s, so the cleaned tooth is
	/// left out of the burst.
	/// </summary>
	public void RemoveGarbage(int toothIndex)
	{
		StopGarbageParticles();

		this.GarbageIndexes.Remove(toothIndex);

		this.StartCoroutine(GarbageParticlesStart(1));
	}

	public void PlayGarbageParticles()
	{
		StopCoroutine(GarbageParticlesStart(4));

		StartCoroutine(GarbageParticlesStart(4));
	}

	/// <summary>
	/// Plays the particles of every garbage tooth for the given seconds. PlayGarbageParticles
	/// passes 4 and RemoveGarbage passes 1.
	/// </summary>
	private IEnumerator GarbageParticlesStart(float time)
	{
		for (var i = 0; i < GarbageIndexes.Count; i++)
		{
			MainManager.GarbageParticlesPull[GarbageIndexes[i]].GetComponent<ParticleSystem>().Play();
		}

		yield return new WaitForSeconds(time);

		for (var i = 0; i < GarbageIndexes.Count; i++)
		{
			MainManager.GarbageParticlesPull[GarbageIndexes[i]].GetComponent<ParticleSystem>().Stop();
		}
	}

	public void StopGarbageParticles()
	{
		for (var i = 0; i < GarbageIndexes.Count; i++)
		{
			MainManager.GarbageParticlesPull[GarbageIndexes[i]].GetComponent<ParticleSystem>().Stop();
		}

		StopCoroutine(GarbageParticlesStart(4));
	}

	public void DereaseSyringePoints()
	{
		this.SyringePoints--;
	}

	public void ShowBlackTooth()
	{
		foreach (var tooth in this.MainManager.Tooths)
		{
			if (tooth.IsBlack)
			{
				tooth.Indicate();
			}
		}
	}

	/// <summary>
	/// The napkin and five tooth parts rise to y = 3.57 over 1 s. Each part's startPosition is set
	/// only when its tween completes, so it holds the raised local position. ToothsParts needs at
	/// least five entries.
	/// </summary>
	public void ShowPartsNapkin()
	{
		this.PartsNapkin.DOLocalMoveY(3.57f, 1f).SetEase(Ease.OutCirc);

		this.MainManager.ToothsParts[0].DOMoveY(3.57f, 1f).SetEase(Ease.OutCirc).OnComplete(() => this.MainManager.ToothsParts[0].GetComponent<MovableObject>().startPosition = this.MainManager.ToothsParts[0].localPosition);
		this.MainManager.ToothsParts[1].DOMoveY(3.57f, 1f).SetEase(Ease.OutCirc).OnComplete(() => this.MainManager.ToothsParts[1].GetComponent<MovableObject>().startPosition = this.MainManager.ToothsParts[1].localPosition);
		this.MainManager.ToothsParts[2].DOMoveY(3.57f, 1f).SetEase(Ease.OutCirc).OnComplete(() => this.MainManager.ToothsParts[2].GetComponent<MovableObject>().startPosition = this.MainManager.ToothsParts[2].localPosition);
		this.MainManager.ToothsParts[3].DOMoveY(3.57f, 1f).SetEase(Ease.OutCirc).OnComplete(() => this.MainManager.ToothsParts[3].GetComponent<MovableObject>().startPosition = this.MainManager.ToothsParts[3].localPosition);
		this.MainManager.ToothsParts[4].DOMoveY(3.57f, 1f).SetEase(Ease.OutCirc).OnComplete(() => this.MainManager.ToothsParts[4].GetComponent<MovableObject>().startPosition = this.MainManager.ToothsParts[4].localPosition);
	}

	/// <summary>
	/// A missing Black entry reads as 0 through TryGetValue, so the implants napkin also hides when
	/// no black teeth were spawned.
	/// </summary>
	public void HideImplantsNapkin()
	{
		var blackCount = 0;
		this.SpawnedDesease.TryGetValue(Disease.Black, out blackCount);

		if (blackCount == 0)
		{
			this.ImplantsNapkin.DOLocalMoveY(7, 1f).SetEase(Ease.InCubic);
		}
	}

	/// <summary>
	/// Disables alerts and sends the last instruments away. After 3 s the camera returns to (0, 0,
	/// -150) and ortho size 5, and the saliva napkin hides only when that zoom completes.
	/// </summary>
	public void HideMinigameNapkin()
	{
		canAlert = false;

		this.HideLastInstruments();

		DOVirtual.DelayedCall(3, ()=> {

			Camera.main.transform.DOMove(new Vector3(0, 0, -150), 2);

			Camera.main.DOOrthoSize(5, 2).OnComplete(()=> 
			{
                HideSaliva();
			});
		});
	}

	/// <summary>
	/// The napkin rises and the sound plays only on the call that brings the count to exactly 0,
	/// not on later calls that push it below 0.
	/// </summary>
	public void DecreaseBlack()
	{
		this.BlackToothsCount--;

		if (this.BlackToothsCount == 0)
		{
			AudioController.ReleaseSounds();
			AudioController.PlaySound("hp-19");

			this.ImplantsNapkin.DOLocalMoveY(3.57f, 1f).SetEase(Ease.OutCirc);
		}
	}

	/// <summary>
	/// A kind with no entry starts at 0, so its first add stores 1. TotalDeseases rises with each
	/// kind, which keeps the Update thresholds in step.
	/// </summary>
	public void AddDeseaseInList(Disease type)
	{
		var count = 0;
		this.SpawnedDesease.TryGetValue(type, out count);
		count++;
		this.SpawnedDesease[type] = count;

		this.TotalDeseases++;
	}

	/// <summary>
	/// Mirrors AddDeseaseInList. A kind with no entry is stored as -1, and TotalDeseases drops by
	/// one either way.
	/// </summary>
	public void RemoveDeseaseInList(Disease type)
	{
		var count = 0;
		this.SpawnedDesease.TryGetValue(type, out count);
		count--;
		this.SpawnedDesease[type] = count;

		this.TotalDeseases--;
	}

	public int GetDiseaseCount(Disease type)
	{
		var count = 0;
		this.SpawnedDesease.TryGetValue(type, out count);

		return count;
	}

	#region watter

	/// <summary>
	/// Disables alerts and slides every last instrument except entry 4 off screen. After 3 s the
	/// camera widens, and the water napkin moves to newWaterPosition and grows to 1.3×.
	/// </summary>
	public void WaterStart()
	{
		canAlert = false;

		for (int i = 0; i < LastInstruments.Count; i++)
		{
			if (i == 4) continue;

			if (i < 3) LastInstruments[i].DOMoveX(-14f, 3f).SetEase(Ease.InCubic);
			else LastInstruments[i].DOMoveX(14f, 3f).SetEase(Ease.InCubic);
		}

		DOVirtual.DelayedCall(3f, () =>
		{
			AudioController.ReleaseSounds();
			AudioController.PlaySound("hp-41");
			Camera.main.transform.DOMove(new Vector3(0f, 0f, -150f), 2f);
			Camera.main.DOOrthoSize(5f, 2f);
			this.MainManager.Water.DOMove(newWaterPosition, 2f);
			this.MainManager.Water.DOScale(Vector2.one * 1.3f, 2f);
		});
	}

	/// <summary>
	/// Turns alerts back on and zooms to ortho size 2, then calls MoveCameraToNext when the zoom
	/// completes. After 2.5 s the instruments return, with the same water and tooth-parts
	/// conditions as ShowMinigame.
	/// </summary>
	public void WaterEnd()
	{
		canAlert = true;

		Camera.main.DOOrthoSize(2, 2).OnComplete(MoveCameraToNext);

		lightTemp.TempEnable();

		DOVirtual.DelayedCall(2.5f, () =>
		{
			

			if (GetDiseaseCount(Disease.Caries) + GetDiseaseCount(Disease.Partless) > 5) this.MainManager.Water.GetChild(0).GetComponent<Water>().SetStartNapkinsPosition();

			this.MainManager.Drill.gameObject.SetActive(true);
			this.MainManager.Lighter.gameObject.SetActive(true);
			this.MainManager.Glass.gameObject.SetActive(true);
			this.MainManager.Sailprobe.gameObject.SetActive(true);

			if (GetDiseaseCount(Disease.Partless) > 0) this.MainManager.Toothparts.gameObject.SetActive(true);

			this.MainManager.Drill.DOMove(this.MainManager.Drill.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);

			this.MainManager.Lighter.DOMove(this.MainManager.Lighter.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);
			this.MainManager.Glass.DOMove(this.MainManager.Glass.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);
			this.MainManager.Sailprobe.DOMove(this.MainManager.Sailprobe.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);

			if (GetDiseaseCount(Disease.Partless) > 0) this.MainManager.Toothparts.DOMove(this.MainManager.Toothparts.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f).SetEase(Ease.OutCirc);
		});
	}

	/// <summary>
	/// Adds Time.deltaTime on each call, so the 5 s total is real time only if it is called once
	/// per frame. The fill is the elapsed share: 2.5 s gives 0.5. Past 5 s it runs once,
	/// deactivating the water and calling WaterEnd, and hasDamped blocks later calls.
	/// </summary>
	public void WaterDamping()
	{
		if (hasDamped) return;

		dampingAmount += Time.deltaTime;
		waterHead.Indicator2.fillAmount = dampingAmount / 5;
		waterHead.Indicator2.transform.position = waterHead.transform.GetChild(0).position;

		if (dampingAmount > 5)
		{
			hasDamped = true;
			waterHead.Indicator2.enabled = false;

			waterHead.transform.parent.GetComponent<Water>().Deactivate();
			WaterEnd();
		}
	}

	#endregion
}
