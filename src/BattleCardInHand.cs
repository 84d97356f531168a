/*
 * Drives one animated card in the battle hand. Init clones a visual prefab and renders the move
 * onto it. Pointer events, wired only for mouse input, switch the card between states while the
 * battle waits for the player's move. Update eases the clone toward a pose picked by the current
 * state. SetState changes raycast blocking, the shared static selectedCard and the GameObject name
 * that CardSplayer.Refresh reads, and it needs Init to have run first because it reads root.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Serialization;


//this is the card you see in your hand. It's animated and everything.
public class BattleCardInHand : MonoBehaviour {
    public CardState state;
    public MoveInBattle move;
    public Transform target;
    public Transform discard;
    public Transform active;
    public Transform inactive;
    public Transform selected;
    public Transform root;
    public GameObject prefab;
    public UI_BattleMoveRenderer2 moveRenderer;
    public static BattleCardInHand selectedCard;
    public Transform keepThisUpright;
    public enum CardState {
        available,
        chosen,
        hidden,
        inactive,
        selected

    }
    
    public void Init(MoveInBattle m, Transform newParent) {
        move = m;
        m.card = this;
        state = CardState.available;
        // The clone is placed under the prefab's own parent, not under this card, so it moves only
        // through the easing in Update; root is the object that is actually animated.
        root = Instantiate(prefab, prefab.transform.parent).transform;
        root.gameObject.SetActive(true);
        moveRenderer = root.GetComponent<UI_BattleMoveRenderer2>();
        // Passing !CanBePerformed() as greyOut draws moves that cannot be played in the greyed
        // style.
        moveRenderer.Render(m.move, (!m.CanBePerformed()), m, m.level);

        keepThisUpright = moveRenderer.transform.Find("confirmPrompt/aButton");

        // Handlers are attached to the clone's cardButton only for mouse input; with other input
        // these three handlers are not hooked up here.
        if (ManagerSingleton<InputController>.I().UsingMouse()) {

            GameObject go = moveRenderer.transform.Find("cardButton").gameObject;
            AltButtonJuice2.AddUIEvent(MouseEntered, EventTriggerType.PointerEnter, go);
            AltButtonJuice2.AddUIEvent(MouseExited, EventTriggerType.PointerExit, go);
            AltButtonJuice2.AddUIEvent(Click, EventTriggerType.PointerClick, go);
 
        }
    }

    public void MouseEntered(BaseEventData eventData) {
        if (BattleHandler.StateIsNot(BattleHandler.BattleState.playerChooseMove)) {
            return;
        }
        UI_BattleShowHand.instance.ThisCardWasSelected(this);
        SetState(CardState.selected);
    }

    void MouseExited(BaseEventData eventData) {
        if (ManagerSingleton<BattleHandler>.I().battleState_new != BattleHandler.BattleState.playerChooseMove) {
            return;
        }
        SetState(CardState.available);
    }

    void Click(BaseEventData eventDat) {
        if (ManagerSingleton<BattleHandler>.I().battleState_new != BattleHandler.BattleState.playerChooseMove) {
            return;
        }
        Debug.Log("CLICKED ON CARD");
        UI_BattleShowHand.instance.ThisCardWasClickedOn(this);
    }

    public void Refresh() {
        moveRenderer.Render(move.move, (!move.CanBePerformed()), move, move.level);
    }

    public bool ThisBelongsToMe(GameObject obj) {
        // root carries the renderer component, so this matches the animated clone rather than this
        // card's own GameObject.
        if (moveRenderer.gameObject == obj) {
            return true;
        }
        return false;
    }

    //only one card can be selected. One is chosen. The rest are refreshed to be available.
    public void UnselectOthers() {
        // Climbs three parents to reach a container holding the sibling cards; only cards in the
        // selected state are demoted, so a chosen card stays chosen.
        BattleCardInHand[] cards = transform.parent.parent.parent.GetComponentsInChildren<BattleCardInHand>();
        foreach (var item in cards) {
            if (item != this){
                if (item.state == BattleCardInHand.CardState.selected) {
                    item.SetState(CardState.available);
                }
            }
        }
    }
    public void SetState(CardState s) {

        // Only available and selected cards keep a raycast target on cardButton, so chosen, hidden
        // and inactive cards stop receiving pointer enter, exit and click.
        MakeRaycastable(s==CardState.available || s==CardState.selected);

        state = s;
        // Both chosen and selected make this the static selectedCard, demote any other selected
        // card, and refresh the battle handler and tooltip for it.
        if (s == CardState.chosen || s == CardState.selected) {
            selectedCard = this;
            UnselectOthers();
            ManagerSingleton<BattleHandler>.I().ChosenCardChanged();
            ManagerSingleton<UIManager>.I().GetPanel<UI_BattleCardTooltip>().Init(this);
        }
        // CardSplayer.Refresh skips children named "ignore", so a hidden card drops out of the fan
        // the next time that layout is refreshed.
        if (s == CardState.hidden) {
            gameObject.name = "ignore";
        } else {
            gameObject.name = "hook";
        }

        
    }


    void Start() {
        // target is a parentless helper transform; TargetMatch copies a pose into it and root
        // eases toward it each frame.
        target = new GameObject().transform;
    }

    void Update() {
        // Each state picks a reference transform to copy: available uses this card's own
        // transform, and selected is forced upright through nullRot.
        if (state == CardState.available) {
            TargetMatch(transform);
        }
        if (state == CardState.inactive) {
            TargetMatch(inactive);
        }

        if (state == CardState.chosen) {
            TargetMatch(active);
        }
        if (state == CardState.hidden) {
            TargetMatch(discard);
        }
        if (state == CardState.selected) {
            TargetMatch(selected, true);
        }

        // Reset every frame after the card may have tilted, so the confirm button's world rotation
        // stays level.
        if (keepThisUpright != null) {
            keepThisUpright.rotation = Quaternion.identity;
        }

        if (root == null || target == null) {
            return;
        }

        // A factor of deltaTime*10 at 60 fps is about 0.17, closing roughly a sixth of the
        // remaining gap each frame; rotation uses *3, about 0.05, so it settles more slowly than
        // position and scale.
        root.position = Vector3.Lerp(root.position, target.position, Time.deltaTime * 10);
        root.rotation = Quaternion.Lerp(root.rotation, target.rotation, Time.deltaTime * 3);
        root.localScale = Vector3.Lerp(root.localScale, target.localScale, Time.deltaTime * 10);
    }

    private void MakeRaycastable(bool toggle) {

        // Reads from root, so this throws if called before Init has created the clone.
        Image img = root.Find("cardButton").GetComponent<Image>();
        img.raycastTarget = toggle;
    }

    public void TargetMatch(Transform to, bool nullRot = false) {
        target.transform.position = to.transform.position;

        if (!nullRot) {
            target.transform.rotation = to.transform.rotation;
        } else {
            target.transform.rotation = Quaternion.identity;
        }
        // Copies localScale; since target has no parent, that value is also its world scale.
        target.transform.localScale = to.localScale;
    }

}
