/*
 * Shows one formation as a fixed row of card slots, where the first UserData.Instance.CardInDeck
 * slots are open and the rest show a lock instead. Init fills the open slots from player card
 * keys, looking each card up in UserData and GameData. It also routes each slot's click to
 * onClickItem along with the slot index. Update re-applies the open/locked split every frame.
 * OnCardChanged refreshes every slot from current player data using the key each slot already
 * holds.
 */
using UnityEngine;

public class FormationUI : MonoBehaviour {

	public delegate void OnClickItemDel(int i, PlayingCardItem item);

	public PlayingCardItem[] cards;
	public GameObject[] locks;

	/// <summary>
	/// Optional listener; while it is null, slot clicks are ignored.
	/// </summary>
	public FormationUI.OnClickItemDel onClickItem = null;

	public PlayingCardItem[] Cards { get { return cards; } }

	#region public methods

	void Awake() {
	}

	void Update() {
        // Loops to GlobalVariables.CardCountInDeck, so cards and locks must each have at least
        // that many entries. Example: CardInDeck 3 with five slots shows slots 0-2 and locks slots
        // 3-4.
        for(int i=0; i<GlobalVariables.CardCountInDeck; i++){
            if(i < UserData.Instance.CardInDeck){
                cards[i].gameObject.SetActive(true);
                locks[i].gameObject.SetActive(false);
            }else{
                locks[i].gameObject.SetActive(true);
                cards[i].gameObject.SetActive(false);
            }
        }
	}

    public void Init(int[] keys)
    {
        // Only as many slots as there are keys are filled; slots past the end of keys keep
        // whatever they held before.
        int count = Mathf.Min(cards.Length, keys.Length);
        for(int i=0; i<count; i++) {
            if (i >= UserData.Instance.CardInDeck) {
                locks[i].gameObject.SetActive(true);
                cards[i].gameObject.SetActive(false);
                cards[i].Init(-1, null, 0);
            } else {
                cards[i].gameObject.SetActive(true);
                locks[i].gameObject.SetActive(false);

                UserCardData playerCard = UserData.Instance.GetCard(keys[i]);

                    if(playerCard != null) {
                        PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(playerCard.cardInfoIdx);
                        cards[i].Init(playerCard.invenIdx, cardData, playerCard.exp, false);
                    }else {
                        cards[i].Init(-1, null, 0);
                    }

                // The per-iteration copy gives each closure its own index, because a lambda
                // capturing the loop variable i would see its final value.
                int icopy = i;
                cards[i].onClickDel = new PlayingCardItem.OnClickDel((item)=>
				{
                    if(onClickItem != null)
                        onClickItem(icopy, item);
				});
                cards[i].SetLeader(false);
            }
        }
        // Runs after every filled slot has been cleared of the leader flag, so slot 0 alone ends
        // up marked; cards must not be empty.
        cards[0].SetLeader(true);
	}

    public void OnCardChanged()
    {
        for(int i=0; i<cards.Length; i++) {
            // A slot whose key no longer resolves to a player card is reset to empty; otherwise it
            // keeps its key and reloads card data and exp.
            UserCardData playerCard = UserData.Instance.GetCard(cards[i].Key);
            if(playerCard == null) {
                cards[i].Init(-1, null, 0);
            } else {
                PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(playerCard.cardInfoIdx);
                cards[i].Init(cards[i].Key, cardData, playerCard.exp, false);
            }
        }
    }

    public bool IsCardInFormation(int key){
        for(int i=0; i<cards.Length; i++){
            if(cards[i].Key == key)
                return true;
        }
        return false;
	}

	#endregion


}
