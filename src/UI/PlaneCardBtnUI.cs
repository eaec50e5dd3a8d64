// The game's in-battle plane button: the card of one formation slot, its change cool time, and
// the empty, locked and shot-down looks; a press changes to this plane when it is ready.
using UnityEngine;

public class PlaneCardBtnUI : MonoBehaviour
{
	public PlayingCardItem CardItem;
	public UISprite BlackSprite;		// filled: the part still cooling down
	public UILabel TimeLabel;
	public GameObject EmptyObj;
	public GameObject LockObj;
	public GameObject DieObj;
	public float CoolTime = 5f;

	int index = -1;
	float remain;
	bool isDie;
	bool isUsable;

	public int RemainTime { get { return Mathf.CeilToInt(remain); } }

	public void Init(int idx, PlayerPlaneData data)
	{
		index = idx;
		isUsable = data != null;
		EmptyObj.SetActive(false);
		LockObj.SetActive(false);
		CardItem.gameObject.SetActive(isUsable);
		if (isUsable)
			CardItem.Init(-1, data.Card, 0, false);
		ResetDie();
		ResetCoolTime();
	}

	public void SetEmpty()
	{
		isUsable = false;
		CardItem.gameObject.SetActive(false);
		EmptyObj.SetActive(true);
		LockObj.SetActive(false);
	}

	public void SetLock()
	{
		isUsable = false;
		CardItem.gameObject.SetActive(false);
		EmptyObj.SetActive(false);
		LockObj.SetActive(true);
	}

	public void OnBtnClicked()
	{
		if (!isUsable || isDie || remain > 0f)
			return;
		PlayerPlanes.Instance.Change(index);
	}

	public void StartCoolTime()
	{
		remain = CoolTime;
		SetBlack(1f);
	}

	public void ResetCoolTime()
	{
		remain = 0f;
		SetBlack(0f);
	}

	// ratio 0: ready (no black), 1: fully black.
	public void SetBlack(float ratio)
	{
		BlackSprite.fillAmount = ratio;
		BlackSprite.gameObject.SetActive(ratio > 0f);
	}

	public void SetDie()
	{
		isDie = true;
		DieObj.SetActive(true);
		SetBlack(1f);
	}

	public void ResetDie()
	{
		isDie = false;
		DieObj.SetActive(false);
		SetBlack(0f);
	}

	void Update()
	{
		if (remain <= 0f || isDie)
			return;
		remain = Mathf.Max(0f, remain - Time.deltaTime);
		SetBlack(remain / CoolTime);
		TimeLabel.text = remain > 0f ? RemainTime.ToString() : string.Empty;
	}
}
