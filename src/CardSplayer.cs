using System.Collections.Generic;
using UnityEngine;

//for the battle menu.
//given a list of children, spread them out in a spiral. 
//rotate them and move them so it looks like cards.
//this looks convincing in battle menu.

public class CardSplayer : MonoBehaviour
{
    List<RectTransform> children;
    public float rotationAmount;
    public float verticalOffset;
    public float horizontalOffset;
    public float depthOffset;

    public int fudge;

    public void Refresh() {
        children = new List<RectTransform>();
        for (int i = 0; i < transform.childCount; i++) {
            RectTransform t = transform.GetChild(i) as RectTransform;
            if (t.gameObject.activeInHierarchy) {
                if (t.gameObject.name != "ignore") {
                    children.Add(t);
                }
            }
        }
    }
    void Update() {

        if (children == null || children.Count == 0) {
            return;
        }
        SplayDemCards(children);
    }

    void SplayDemCards(List<RectTransform> cards) {
        float VertOffset = 0;

        float rot = 0;

        // anchor is the first card of the right half: with 4 cards anchor 2 (cards 2 and 3 fan
        // right, 0 and 1 left), and with 5 cards anchor 2 stays flat as the middle card.
        bool even = cards.Count %2==0;

        int anchor = even?cards.Count/2:((cards.Count - 1) / 2);
      
        //first pass, place them all centered
        //and reset rotation
        for (int i = 0; i < cards.Count; i++) {
            cards[i].localEulerAngles = new Vector3(0, 0,0);
            // The layout is recomputed from scratch every frame, so the offsets added below never
            // accumulate.
            cards[i].anchoredPosition3D = new Vector3(horizontalOffset * i, 0, depthOffset*i);
        }


        //let's rotate and offset the later cards
        for (int i = anchor+ (even?0:1); i < cards.Count; i++) {

            // Offsets build up step by step: with verticalOffset 10 the cards further from the
            // middle get 10, then 20, 30 and so on, with rotation growing the same way.
            VertOffset += verticalOffset;
            rot += rotationAmount;
            cards[i].localEulerAngles = new Vector3(0, 0, rot);
            cards[i].anchoredPosition += new Vector2(0, VertOffset);
        }
        //let's rotate and offset the earlier cards
        rot = 0;
        VertOffset = 0;
        for (int i = anchor-1; i >= 0; i--) {
            rot -= rotationAmount;
            VertOffset += verticalOffset;
            cards[i].localEulerAngles = new Vector3(0, 0, rot);
            cards[i].anchoredPosition += new Vector2(0, VertOffset);
        }

        //calculate offset CENTERED
        float rightPos = cards[cards.Count-1].anchoredPosition.x;
        float leftPos = cards[0].anchoredPosition.x;
        float centerPos = (rightPos + leftPos)/ 2;

        //move them so that this is the central position, on x.
        for (int i = 0; i < cards.Count; i++) {
            cards[i].anchoredPosition += new Vector2(-centerPos, 0);
        }
    }
}
