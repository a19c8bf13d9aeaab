/*
 * Recycles a pooled level icon as the grid scrolls, sharing state through LevelGridDisplay's
 * statics. During an Up drag, an icon that passes above the LevelSelect widget moves one gap below
 * the last pooled icon and takes the next number. During a Down drag, an icon that passes below
 * moves above the first pooled icon and takes a lower number. Moved icons wait in the interim
 * lists until a whole row has moved, and then pooledObjs is reordered. It also toggles the scroll
 * arrows and the Challenge-mode highlight.
 */
using DG.Tweening;
using UnityEngine;

public class Dragging : MonoBehaviour
{
    public bool isHighLighted = false;
    public bool flag = false;

    void ChangeHighLight()
    {
        // When this label matches highLightObj, the HighLight child's alpha pulses up to 1 and
        // back over 1.2 s, endlessly; the "HighLight" id lets any icon stop it.
        if (!isHighLighted && gameObject.GetComponentInChildren<UILabel>().text == LevelGridDisplay.highLightObj)
        {
            isHighLighted = true;
            LevelGridDisplay.highLightGameObject = gameObject;
            DOTween
                    .ToAlpha(() => gameObject.transform.FindChild("HighLight").gameObject.GetComponent<UISprite>().color, x => gameObject.transform.FindChild("HighLight").gameObject.GetComponent<UISprite>().color = x, 1f, 1.2f)
                    .SetLoops(-1, LoopType.Yoyo).SetId("HighLight");
        }
        if (isHighLighted && this.gameObject.name != LevelGridDisplay.highLightObj)
        {
            // Killing by id stops every tween with that id, not only this icon's.
            DOTween.Kill("HighLight");
            isHighLighted = false;
            gameObject.transform.FindChild("HighLight").gameObject.GetComponent<UISprite>().alpha = 0;
        }

    }
    void OnDisable()
    {
        DOTween.Kill("HighLight");
        isHighLighted = false;
        gameObject.transform.FindChild("HighLight").gameObject.GetComponent<UISprite>().alpha = 0;       
    }
    void Update()
    {
        if (flag)
        {
            Debug.Log(LevelGridDisplay.minSize + ": MIN SIZE " + LevelGridDisplay.Panel.GetComponent<UIPanel>().clipOffset.y);
            Debug.Log(LevelGridDisplay.maxSize);
            Debug.Log(LevelGridDisplay.Panel.GetComponent<UIPanel>().clipOffset.y);
            flag = !flag;
        }
        if (LevelGridDisplay.dragState == LevelGridDisplay.DragDirection.Up)
        {
            // worldCorners[1] is the widget's top-left corner; the icon counts as gone once it is
            // 2 units above it.
            if (transform.position.y >= ControlCenter.allGameObjects["LevelSelect"].GetComponent<UIWidget>().worldCorners[1].y + 2)
            {
                // The new number is the last name + counter + 1: with the last icon named 48 and
                // counter 0, it is 49, and it is hidden if above the board total. If even a row's
                // first number would exceed the total, nothing moves.
                if (System.Convert.ToInt32(LevelGridDisplay.pooledObjs[LevelGridDisplay.pooledObjs.Count - 1].name) + LevelGridDisplay.counter > ControlCenter.Instance.totalBoardsInCurrentDifficulty - 1)
                {
                   if(LevelGridDisplay.counter==0)
                   {
                       return;
                   }
                    gameObject.GetComponent<UISprite>().alpha = 0;
                }
                else
                {
                    gameObject.GetComponent<UISprite>().alpha = 1;
                }
                Vector3 move = transform.position;
                // The last pooled entry stays the same until the row flushes, so every icon of the
                // row lands at the same y, and counter numbers them in turn.
                move.y = LevelGridDisplay.pooledObjs[LevelGridDisplay.pooledObjs.Count - 1].transform.position.y - LevelGridDisplay.gap;
                 transform.position = move;
                LevelGridDisplay.counter++;
                gameObject.GetComponentInChildren<UILabel>().text = (System.Convert.ToInt32(LevelGridDisplay.pooledObjs[LevelGridDisplay.pooledObjs.Count - 1].name) + LevelGridDisplay.counter).ToString();
                LevelGridDisplay.interimListDown.Add(this.gameObject);
                name = (System.Convert.ToInt32(LevelGridDisplay.pooledObjs[LevelGridDisplay.pooledObjs.Count - 1].name) + LevelGridDisplay.counter).ToString();
                // After a full row, Remove then Add moves each icon to the end in arrival order,
                // making them the new bottom row.
                if (LevelGridDisplay.counter >= LevelGridDisplay.Table.GetComponent<UITable>().columns)
                {
                    foreach (GameObject i in LevelGridDisplay.interimListDown)
                    {
                        LevelGridDisplay.pooledObjs.Remove(i);
                        LevelGridDisplay.pooledObjs.Add(i);
                    }
                    LevelGridDisplay.counter = 0;
                    LevelGridDisplay.interimListDown.Clear();
                }
            }
        }
        if (LevelGridDisplay.dragState == LevelGridDisplay.DragDirection.Down)
        {
            if (transform.position.y <= ControlCenter.allGameObjects["LevelSelect"].GetComponent<UIWidget>().worldCorners[3].y - 2)
            {
                // counter2 counts down from columns: with the first icon named 25 and four
                // columns, the moves get 21, 22, 23, 24. Numbers of 0 or less are hidden, and if
                // the row's first number would be one (counter2 still equals columns), nothing
                // moves.
                if (System.Convert.ToInt32(LevelGridDisplay.pooledObjs[0].name) - LevelGridDisplay.counter2 <= 0)
                {
                    if (LevelGridDisplay.counter2 == LevelGridDisplay.Table.GetComponent<UITable>().columns)
                    {
                        return;
                    }
                    gameObject.GetComponent<UISprite>().alpha = 0;
                }
                else
                {
                    gameObject.GetComponent<UISprite>().alpha = 1;
                }
                Vector3 move = transform.position;
                move.y = LevelGridDisplay.pooledObjs[0].transform.position.y + LevelGridDisplay.gap;
                transform.position = move;
                LevelGridDisplay.interimListUp.Add(this.gameObject);
                name = (System.Convert.ToInt32(LevelGridDisplay.pooledObjs[0].name) - LevelGridDisplay.counter2).ToString();
                gameObject.GetComponentInChildren<UILabel>().text = (System.Convert.ToInt32(LevelGridDisplay.pooledObjs[0].name) - LevelGridDisplay.counter2).ToString();
                LevelGridDisplay.counter2--;
                // Inserting at indexes 0, 1, 2 and so on keeps arrival order, so pooledObjs[0]
                // becomes the lowest number of the new top row.
                if (LevelGridDisplay.counter2 <= 0)
                {
                    int j = 0;
                    foreach (GameObject i in LevelGridDisplay.interimListUp)
                    {
                        LevelGridDisplay.pooledObjs.Remove(i);
                        LevelGridDisplay.pooledObjs.Insert(j, i);
                        j++;
                    }
                    LevelGridDisplay.counter2 = LevelGridDisplay.Table.GetComponent<UITable>().columns;
                    LevelGridDisplay.interimListUp.Clear();
                }
            }
        }
        // The icon with the final board number hides ArrowUp at or above world y -4.8; the one
        // labelled 24 hides ArrowDown below it.
        if (gameObject.GetComponentInChildren<UILabel>().text == System.Convert.ToString(ControlCenter.Instance.totalBoardsInCurrentDifficulty))
        {
            if (transform.position.y >= -4.8f)
            {
                ControlCenter.allGameObjects["ArrowUp"].SetActive(false);
            }
            else
                ControlCenter.allGameObjects["ArrowUp"].SetActive(true);
        }

        if (gameObject.GetComponentInChildren<UILabel>().text == "24")
        {
            if (transform.position.y < -4.8f)
            {
                ControlCenter.allGameObjects["ArrowDown"].SetActive(false);
            }
            else
                ControlCenter.allGameObjects["ArrowDown"].SetActive(true);
        }
        if (ControlCenter.Instance.currentMode.Contains("Challenge"))
        {
            ChangeHighLight();
        }
    }
}
