/*
 * Tray that receives caught items, scores them and decides when a burger closes or the round is
 * lost. addChild parents each new item and feeds Game's recipe counters. It then explodes the
 * stack and calls Lose for bad items, closes the burger for bread, or scores the item with a combo
 * multiplier while comboTime is positive. Update counts comboTime down, checks difficulty and
 * closes the burger when the item count reaches Game's current limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stack : MonoBehaviour
{
    [HideInInspector]
    public Transform transform;
    [HideInInspector]
    public List<Item> items;
    [HideInInspector]
    public int column;
    /// <summary>
    /// Seconds of combo left, counted down with Game.timeFactor and set from Game.comboTime when a
    /// combo item is caught.
    /// </summary>
    [HideInInspector]
    public float comboTime;
    [HideInInspector]
    public int comboMultiplier;
    public GameObjectPool itemScorePool;
    private Animator explotionAnimator;
    private Animator splatAnimator;

    void Awake()
    {
        transform = base.transform;
        column = 1;
        itemScorePool.Awake();
        explotionAnimator = GameObject.Find(GameObjectName.EXPLOTION).GetComponent<Animator>();
        splatAnimator = GameObject.Find(GameObjectName.SPLAT).GetComponent<Animator>();
    }

    void Start()
    {
        comboMultiplier = Game.GetInstance().comboMultiplier;
    }

    void Update()
    {
        comboTime -= Time.deltaTime * Game.GetInstance().timeFactor;
        Game.GetInstance().CheckDifficulty();
        // Closing also needs a live round, so no burger completes after a loss.
        if (items.Count >= Game.GetInstance().stackCurrentMaxItems && Game.GetInstance().alive)
        {
            CompleteHamburguer();
        }
    }

    /// <summary>
    /// Game.HamburguerComplete runs before the list is cleared, so its recipe check sees the full
    /// stack.
    /// </summary>
    private void CompleteHamburguer()
    {
        TintItemsToWhite(transform.childCount);
        Game.GetInstance().HamburguerComplete();
        items.Clear();
    }

    public void addChild(Item item)
    {
        // An item that already has a parent was added before and is not counted again.
        if (Game.GetInstance().alive && item.transform.parent == null)
        {
            items.Add(item);
            item.transform.parent = transform;
            Game.GetInstance().CheckItemInRecipes(item);

            if (item.getType() == Type.Bad)
            {
                SoundManager.instance.PlayEvent(SoundEventId.GetBadItemExplosionId(item));
                explotionAnimator.transform.position = item.transform.position;
                explotionAnimator.Play("explosion_in");
                Invoke("DisableExplotion", 0.65f);
                splatAnimator.gameObject.GetComponent<Canvas>().enabled = true;
                splatAnimator.Play("splat_in");

                // Every stacked item explodes and the list empties before Lose is called.
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Explotion();
                }
                items.Clear();

                Game.GetInstance().Lose();
            }
            else if (item.getType() == Type.Bread)
            {
                item.grabParticles.Play();
                CompleteHamburguer();
            }
            else
            {
                item.grabParticles.Play();
                int score;
                ScoreSource source;
                if (item.type == Type.Combo)
                {
                    // Stopping first restarts the combo sound from its beginning on each combo
                    // item.
                    SoundManager.instance.StopEvent(SoundEventId.COMBO_TIME);
                    SoundManager.instance.PlayEvent(SoundEventId.COMBO_TIME);
                    item.comboParticles.Stop();
                    comboTime = Game.GetInstance().comboTime;
                    Game.GetInstance().ShowComboBar();
                    score = item.scoreValue;
                    source = ScoreSource.Combo;
                }
                else
                {
                    SoundManager.instance.PlayEvent(SoundEventId.ITEM);
                    // e.g. scoreValue 10 and multiplier 2 within combo time give 20, booked under
                    // the Combo source.
                    if (comboTime > 0)
                    {
                        score = item.scoreValue * comboMultiplier;
                        source = ScoreSource.Combo;
                    }
                    else
                    {
                        score = item.scoreValue;
                        source = ScoreSource.Item;
                    }
                }

                PointsLabelParent pointsUI = itemScorePool.CreateAndGet<PointsLabelParent>();
                pointsUI.transform.position = item.transform.position;
                pointsUI.Show(score);

                // items.Count already includes this item, so Game receives the new height.
                Game.GetInstance().ItemStacked(items.Count, score, source);
            }
        }
    }

    private void DisableExplotion()
    {
        // Moves the explosion 700 units up rather than disabling it.
        explotionAnimator.transform.position = Vector3.up * 700.0f;
    }

    private void TintItemsToWhite(int childQty)
    {
        // Starts at child index 1, leaving child 0 untinted.
        for (int i = 1; i <= childQty - 1; i++)
        {
            Transform childItem = transform.GetChild(i);
            childItem.GetComponent<Item>().tintItem = true;
        }
    }
}
