/*
 * Builds the visible bill and its spoken reading from the diseases stored in BufferManager. In
 * Awake, SetPositions activates one item per treated disease and places it in the next free slot
 * of Positions. It also adds each item's price to TotalPrice and queues matching audio clip names
 * in Phrases. SetFinaly draws the total with digit sprites. StartToSay then plays Phrases in
 * order, and StopToSay can interrupt it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Price : MonoBehaviour
{
	[Header("Audio")]
	public string[] Nums;
	public string Brush;
	public string Spray;
	public string Lupa;
	public string Stone;
	public string Crushed;
	public string Syringe;
	public string Seal;
	public string Parts;
	public string Brackets;
	public List<string> Phrases;

	[Header("Other fields")]
	public List<Sprite> Numbers;
	public static Price Instance;
	public List<Transform> Positions;
	public List<Transform> Items;
	/// <summary>
	/// Index of the next free slot in Positions; each SetInList call takes one slot, so items
	/// appear in the order SetPositions checks them.
	/// </summary>
	private int CurrentPosition;
	private int TotalPrice;

	[HideInInspector]
	public bool LastPhrase;
	Dictionary<Disease, int> SpawnedDesease;
	IEnumerator saying;

	void Awake()
	{
		Instance = this;
		SetPositions();
	}

	public void SetPositions()
	{
		// In the start cabinet nothing is built and SpawnedDesease stays unassigned.
		if((string)BufferManager.GetVar(BufferManager.Vars.Cabitet) == "Start")
		{
			return;
		}

		SpawnedDesease = (Dictionary<Disease, int>)BufferManager.GetVar(BufferManager.Vars.Deseases);

		if (GetNumOfDesease(Disease.Yellow) > 0)
		{
			// Single items cost a flat price: toothbrush 2, spray 3, magnifier 1. For example,
			// Yellow alone with the always-added brackets gives a total of 2 + 5 = 7 in three
			// slots.
			SetInList(0, 2);
			Phrases.Add(Brush);
		}

		if (GetNumOfDesease(Disease.Smell) > 0)
		{
			SetInList(1, 3);
			Phrases.Add(Spray);
		}

		if (GetNumOfDesease(Disease.Bacteries) > 0)
		{
			SetInList(2, 1);
			Phrases.Add(Lupa);
		}

		if (GetNumOfDesease(Disease.Tartar) > 0)
		{
			// Counted items cost price times count. Three tartar teeth add 2 × 3 = 6, and Nums[3]
			// is queued after the Stone phrase.
			SetInList(3, 2, GetNumOfDesease(Disease.Tartar));
			Phrases.Add(Stone);
			Phrases.Add(Nums[GetNumOfDesease(Disease.Tartar)]);
		}

		if (GetNumOfDesease(Disease.Black) > 0)
		{
			SetInList(4, 4, GetNumOfDesease(Disease.Black));
			Phrases.Add(Crushed);
			Phrases.Add(Nums[GetNumOfDesease(Disease.Black)]);
		}

		if (GetNumOfDesease(Disease.Caries) > 0)
		{
			// The syringe quantity is the Black count plus 1, or plus 2 when there is more than
			// one caries. For example, Black=2 and Caries=3 give 4, priced 1 × 4.
			int step = 1;
			if(GetNumOfDesease(Disease.Caries) > 1)
			{
				step = 2;
			}
			SetInList(5, 1, GetNumOfDesease(Disease.Black) + step);
			Phrases.Add(Syringe);
			Phrases.Add(Nums[GetNumOfDesease(Disease.Black) + step]);
		}

		if (GetNumOfDesease(Disease.Caries) > 0)
		{
			SetInList(6, 3, GetNumOfDesease(Disease.Caries));
			Phrases.Add(Seal);
			Phrases.Add(Nums[GetNumOfDesease(Disease.Caries)]);
		}

		if (GetNumOfDesease(Disease.Partless) > 0)
		{
			SetInList(7, 3, GetNumOfDesease(Disease.Partless));
			Phrases.Add(Parts);
			Phrases.Add(Nums[GetNumOfDesease(Disease.Partless)]);
		}

		// The brackets item is always billed at 5, and item 9, the total, always takes the last
		// used slot.
		SetInList(8, 5);
		Phrases.Add(Brackets);

		SetInList(9);
		SetFinaly();
	}

	private int GetNumOfDesease(Disease type)
	{
		int count = 0;
		// TryGetValue leaves count at 0 for a disease that is absent, so missing entries read as
		// zero.
		SpawnedDesease.TryGetValue(type, out count);

		// Capped at 9 because the count indexes the single-digit Numbers sprites and the Nums
		// clips.
		if (count > 9)
		{
			count = 9;
		}

		return count;
	}

	private void SetInList(int instrumentsIndex)
	{
		Items[instrumentsIndex].gameObject.SetActive(true);
		Items[instrumentsIndex].position = Positions[CurrentPosition].position;
		CurrentPosition++;
	}

	private void SetInList(int instrumentsIndex, int price)
	{
		Items[instrumentsIndex].gameObject.SetActive(true);
		Items[instrumentsIndex].position = Positions[CurrentPosition].position;
		CurrentPosition++;
		TotalPrice += price;

		// Child 0 shows the unit price as one digit sprite, so price must be a valid index into
		// Numbers.
		Items[instrumentsIndex].GetChild(0).GetComponent<SpriteRenderer>().sprite = Numbers[price];
	}

	private void SetInList(int instrumentsIndex, int price, int count)
	{
		Items[instrumentsIndex].gameObject.SetActive(true);
		Items[instrumentsIndex].position = Positions[CurrentPosition].position;
		CurrentPosition++;

		if (count > 9)
		{
			count = 9;
		}

		TotalPrice += price * count;

		Items[instrumentsIndex].GetChild(0).GetComponent<SpriteRenderer>().sprite = Numbers[price];
		// Child 1 shows the quantity; the cap here repeats GetNumOfDesease's limit for callers
		// passing larger counts.
		Items[instrumentsIndex].GetChild(1).GetComponent<SpriteRenderer>().sprite = Numbers[count];
	}

	private void SetFinaly()
	{
		// Child 0 holds the highest digit, and unused lower children are hidden. A total of 7
		// shows only child 0. A total of 57 shows 5 and 7 on children 0 and 1. A total of 123
		// shows 1, 2 and 3 on children 0 to 2.
		if (TotalPrice < 10)
		{
			Items[9].GetChild(2).gameObject.SetActive(false);
			Items[9].GetChild(1).gameObject.SetActive(false);
			
			Items[9].GetChild(0).GetComponent<SpriteRenderer>().sprite = Numbers[TotalPrice];
		}
		else if (TotalPrice < 100)
		{
			Items[9].GetChild(2).gameObject.SetActive(false);
			Items[9].GetChild(1).GetComponent<SpriteRenderer>().sprite = Numbers[TotalPrice % 10];
			Items[9].GetChild(0).GetComponent<SpriteRenderer>().sprite = Numbers[TotalPrice / 10];
		}
		else
		{
			Items[9].GetChild(2).GetComponent<SpriteRenderer>().sprite = Numbers[TotalPrice % 10];
			Items[9].GetChild(1).GetComponent<SpriteRenderer>().sprite = Numbers[TotalPrice / 10 % 10];
			Items[9].GetChild(0).GetComponent<SpriteRenderer>().sprite = Numbers[TotalPrice / 100];
		}
	}

	public void StartToSay()
	{
		// The enumerator is kept so StopToSay can stop this exact reading.
		saying = Saying();
		StartCoroutine(saying);
	}

	public void StopToSay()
	{
		if(LastPhrase)
		{
			return;
		}
		// LastPhrase blocks this once the whole bill has been read; the reading that runs is stopped.
		if (saying != null)
			StopCoroutine(saying);
		AudioController.ReleaseSounds();
		AudioController.PlaySound("hp-63");
	}

	public IEnumerator Saying()
	{
		for (int i = 0; i < Phrases.Count; i++)
		{
			AudioController.ReleaseSounds();
			AudioController.PlaySound(Phrases[i]);
			// Each clip is released and played alone, and the loop waits its full length, so
			// phrases never overlap.
			yield return new WaitForSeconds(AudioController.GetSoundLength(Phrases[i]));
		}

		AudioController.ReleaseSounds();
		AudioController.PlaySound("hp-63");

		// LastPhrase is set only after the closing clip has fully played, which is the point where
		// StopToSay stops interrupting. Child 0 then pulses endlessly toward its
		// NonCanvasButton.MovingScale.
		DOVirtual.DelayedCall(AudioController.GetSoundLength("hp-63"), () =>
		{
			LastPhrase = true;
			transform.GetChild(0).DOScale(transform.GetChild(0).GetComponent<NonCanvasButton>().MovingScale, 0.5f).SetLoops(-1, LoopType.Yoyo);
		});
	}
}
