/*
 * Builds and drives the pooled level-select grid that Dragging recycles. Awake caches the scroll
 * view and table and sets counter2 to the column count. DisplayGrid creates the icons and measures
 * the layout; ResetGrid needs the list DisplayGrid made and renumbers those icons from 1. Each
 * frame, Update turns scroll momentum into dragState for every Dragging, refreshes stars and
 * button sprites while the grid moves, and toggles panel restriction. HighLightLevel picks the
 * first board without a saved record as the highlight target.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelGridDisplay : MonoBehaviour {

    public enum DragDirection
    {
        None,
        Up,
        Down
    }
   
    public static GameObject Panel;
    public static GameObject Table;
    public static int label=1;
    public static int levelToPlay = 1;
    /// <summary>
    /// Index 0 holds the lowest-numbered icon and the last index the highest; Dragging reads both
    /// ends and reorders the list a row at a time.
    /// </summary>
    public static List<GameObject> pooledObjs;
    /// <summary>
    /// counter runs 0 up to columns for icons moved down in the current row; counter2 runs from
    /// columns down to 0 for rows moved up.
    /// </summary>
    public static int counter;  //For Setting Up Order
    public static int counter2;//For Setting Up Order
    public static string highLightObj;
    public static DragDirection dragState;
    public static GameObject highLightGameObject;
   
    public static float maxSize;
    public static float minSize;
    public static float gap;
    public static List<GameObject> interimListDown = new List<GameObject>();   //   Intermediary storage list
    public static List<GameObject> interimListUp = new List<GameObject>();//     Intermediary storage list

    void Awake()
    {
        Panel = ControlCenter.allGameObjects["Scroll View"];
        Table = ControlCenter.allGameObjects["Table"];
        counter = 0;
        counter2 = Table.GetComponent<UITable>().columns;
    }
	
    public static void ResetGrid()
    {
        Panel.GetComponent<UIScrollView>().ResetPosition();
        ControlCenter.allGameObjects["Table"].GetComponent<UITable>().Reposition();
        int i = 1;
        pooledObjs.Clear();
        // Children are numbered from 1 in hierarchy order, with names kept equal to labels because
        // Dragging parses the names.
        foreach (Transform t in Panel.transform.FindChild("Table"))
        {
            t.GetComponentInChildren<UILabel>().text = i.ToString();
            t.FindChild("HighLight").transform.DOKill();
            t.name = i.ToString();
            i++;
            pooledObjs.Add(t.gameObject);
        }
        minSize = 0;
        maxSize = ControlCenter.allGameObjects["Scroll View"].GetComponent<UIPanel>().GetViewSize().y;
        // This is the distance between the last icon and the one four entries before it, which is
        // one row's spacing when the table has four columns; Dragging steps by it.
        gap = System.Math.Abs(pooledObjs[pooledObjs.Count - 1].transform.position.y - pooledObjs[pooledObjs.Count - 5].transform.position.y);

    }
    void Update()
    {

        // With no vertical momentum there is no drag; otherwise the icons are refreshed every
        // frame, because recycled icons carry new numbers.
        if (Panel.GetComponent<UIScrollView>().currentMomentum.normalized.y == 0)
        {
            dragState = LevelGridDisplay.DragDirection.None;
        }
        else if (ControlCenter.Instance.currentMode.Contains("Challenge"))
        {
            UpdatePerfectStar();
        }
        else
        {
            UpdateIconRelaxMode();
        }
        // normalized.y is exactly 1 or -1 only for purely vertical momentum, so diagonal momentum
        // keeps the previous dragState.
        if (Panel.GetComponent<UIScrollView>().currentMomentum.normalized.y == 1)
        {
            dragState = LevelGridDisplay.DragDirection.Up;
        }
        if (Panel.GetComponent<UIScrollView>().currentMomentum.normalized.y == -1)
        {
            dragState = LevelGridDisplay.DragDirection.Down;
        }
        // Restriction is on only when the clip offset is above 0 or its magnitude exceeds one view
        // height.
        if (Panel.GetComponent<UIPanel>().clipOffset.y > minSize || System.Math.Abs(Panel.GetComponent<UIPanel>().clipOffset.y) > maxSize)
        {
            Panel.GetComponent<UIScrollView>().restrictWithinPanel = true;
        }
        else
        {
            Panel.GetComponent<UIScrollView>().restrictWithinPanel = false;
        }
    }

    public static void UpdatePerfectStar()
    {
        foreach (GameObject g in pooledObjs)
        {

            // The label minus 1 is the zero-based board key into the current difficulty's saved
            // records.
            if (SaveParameters.Instance.GameInformation[ControlCenter.Instance.currentdifficulty].ContainsKey(System.Convert.ToInt32(g.GetComponentInChildren<UILabel>().text) - 1))
            {
                // 3 stars shows all three sprites, 2 the first two, and 1 only Perfect1; any other
                // count leaves them unchanged.
                if (SaveParameters.Instance.GameInformation[ControlCenter.Instance.currentdifficulty][System.Convert.ToInt32(g.GetComponentInChildren<UILabel>().text) - 1].numberOfStars == 3)
                {
                    g.transform.FindChild("Perfect3").GetComponent<UISprite>().alpha = 1;
                    g.transform.FindChild("Perfect2").GetComponent<UISprite>().alpha = 1;
                    g.transform.FindChild("Perfect1").GetComponent<UISprite>().alpha = 1;
                }
                if (SaveParameters.Instance.GameInformation[ControlCenter.Instance.currentdifficulty][System.Convert.ToInt32(g.GetComponentInChildren<UILabel>().text) - 1].numberOfStars == 2)
                {
                    g.transform.FindChild("Perfect3").GetComponent<UISprite>().alpha = 0;
                    g.transform.FindChild("Perfect2").GetComponent<UISprite>().alpha = 1;
                    g.transform.FindChild("Perfect1").GetComponent<UISprite>().alpha = 1;
                }
                if (SaveParameters.Instance.GameInformation[ControlCenter.Instance.currentdifficulty][System.Convert.ToInt32(g.GetComponentInChildren<UILabel>().text) - 1].numberOfStars == 1)
                {
                    g.transform.FindChild("Perfect2").GetComponent<UISprite>().alpha = 0;
                    g.transform.FindChild("Perfect3").GetComponent<UISprite>().alpha = 0;
                    g.transform.FindChild("Perfect1").GetComponent<UISprite>().alpha = 1;
                }
            }
            else
            {
                g.transform.FindChild("Perfect1").GetComponent<UISprite>().alpha = 0;
                g.transform.FindChild("Perfect2").GetComponent<UISprite>().alpha = 0;
                g.transform.FindChild("Perfect3").GetComponent<UISprite>().alpha = 0;
            }
            if (SaveParameters.Instance.isSeen(ControlCenter.Instance.currentdifficulty, System.Convert.ToInt32(g.GetComponentInChildren<UILabel>().text) - 1))
            {
                g.GetComponent<UIButton>().normalSprite = "Unblock_Level_Button";
                g.GetComponent<UIButton>().pressedSprite = "Unblock_Level_Button_OnPress";
            }
            else
            {
                g.GetComponent<UIButton>().normalSprite = "Unblock_Level_Button_dark";
                g.GetComponent<UIButton>().pressedSprite = "Unblock_Level_Button_dark_OnPress";
            }

        }
    }
    public static void UpdateIconRelaxMode()
    {
        foreach (GameObject g in pooledObjs)
        {
            g.transform.FindChild("Perfect1").GetComponent<UISprite>().alpha = 0;
            g.transform.FindChild("Perfect2").GetComponent<UISprite>().alpha = 0;
            g.transform.FindChild("Perfect3").GetComponent<UISprite>().alpha = 0;
            if (SaveParameters.Instance.isSeen(ControlCenter.Instance.currentdifficulty, System.Convert.ToInt32(g.GetComponentInChildren<UILabel>().text) - 1))
            {
                g.GetComponent<UIButton>().normalSprite = "Unblock_Level_Button_R";
                g.GetComponent<UIButton>().pressedSprite = "Unblock_Level_Button_R_OnPress";
            }
            else
            {
                g.GetComponent<UIButton>().normalSprite = "Unblock_Level_Button_R_dark";
                g.GetComponent<UIButton>().pressedSprite = "Unblock_Level_Button_R_dark_OnPress";
            }
        }
    }
    public static void HighLightLevel()
    {
        // For example, if only keys 0 and 1 are saved, the scan stops at 3 and highLightObj
        // becomes "3". If every board has a record, highLightObj keeps its old value.
        levelToPlay = 1;
        while (levelToPlay <= ControlCenter.Instance.totalBoardsInCurrentDifficulty)
        {
            if (!SaveParameters.Instance.GameInformation[ControlCenter.Instance.currentdifficulty].ContainsKey(levelToPlay - 1))
            {
                highLightObj = levelToPlay.ToString();
                break;
            }
            else
                levelToPlay++;
        }
    }
    public static void DisplayGrid()
    {

        pooledObjs = new List<GameObject>();
        // label is static and is not reset here, so icons are made only while it is below 49,
        // numbered 1 to 48 on the first call.
        while (label < 49)
        {
           GameObject obj = Instantiate(Resources.Load("PuzzleIcon")) as GameObject;
            EventDelegate.Set(obj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(SceneChange.Instance.LevelToGamePlay));
            obj.name = label.ToString();
            obj.transform.parent = GameObject.Find("Table").transform;
            obj.transform.localScale = Vector3.one;
            obj.GetComponentInChildren<UILabel>().text = label.ToString();
            obj.AddComponent<Dragging>();
            label++;
            pooledObjs.Add(obj);
        }
        // The table is laid out before LevelSelect is hidden and before gap is read from the
        // icons' positions.
        ControlCenter.allGameObjects["Table"].GetComponent<UITable>().Reposition();
        ControlCenter.allGameObjects["LevelSelect"].SetActive(false);
        minSize = 0;
        maxSize = ControlCenter.allGameObjects["Scroll View"].GetComponent<UIPanel>().GetViewSize().y;
        gap = System.Math.Abs(pooledObjs[pooledObjs.Count - 1].transform.position.y - pooledObjs[pooledObjs.Count - 5].transform.position.y);
    }

}
