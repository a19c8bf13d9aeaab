/*
 * Shows the next queued hint move. It takes the first entry of ControlCenter's HintMoves, leaves
 * only that block clickable, draws a looping blinking and sliding arrow on the block (a hand in
 * the tutorial), and places a shadow sprite on the block's destination cell. Each call removes one
 * move, so repeated calls step through the hint. A running "Blink" tween means an earlier hint is
 * still on screen, and its Arrow and Shadow objects are destroyed first. Returns 1 when no moves
 * remain, otherwise 0.
 */
using System.Linq;
using DG.Tweening;
using DG.Tweening.Plugins;
using UnityEngine;

/// <summary>
/// Used to display the next move suggested by the hint
/// </summary>
public class DisplayHint : MonoBehaviour
{
    /// <summary>
    /// Row (Up/Down moves) or column (Left/Right moves) index where the hinted block ends up. It is
    /// -1 until Display first shows a hint.
    /// </summary>
    public static int target=-1;
    /// <summary>
    /// Method to display the next move
    /// </summary>
    /// <returns>status code</returns>
    public static int Display()
    {
        #region checkforerrors
        // Returning here leaves any hint objects already on screen untouched.
        if (ControlCenter.Instance.HintMoves.Count == 0)
        {
            //HintFinished
            return 1;
        }
        #endregion
        // The "Blink" tween id serves as the marker that Arrow and Shadow objects from the
        // previous call still exist.
        if (DOTween.IsTweening("Blink"))
        {
            //Destroy the blink sprites to proceed to next position
            ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["Arrow"]);
            ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["Shadow"]);

        }
        //Getting the block on which we want to display the hint
        Block blockData = ControlCenter.Instance.blocksOnScreen[ControlCenter.Instance.HintMoves[0].id];
        #region setPosition
        //Setting the position
        Vector3 position = Vector3.zero;
        //Setting the interactability for current block and disabling for other
        try
        {
            // Each child of the Blocks container holds the BlockController and BoxCollider on its
            // first child. If anything in this walk throws, the catch repeats the same toggling
            // over objects tagged Block.
            foreach (Transform child in ControlCenter.allGameObjects["Blocks"].transform)
            {
                if (child.GetChild(0).GetComponent<BlockController>())
                {
                    if (child.GetChild(0).GetComponent<BlockController>().blockData.id == blockData.id)
                    {
                        child.GetChild(0).GetComponent<BoxCollider>().enabled = true;
                    }
                    else 
                    {
                        child.GetChild(0).GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
        } 
        catch
        {
            foreach (var item in GameObject.FindGameObjectsWithTag("Block"))
            {
                if (item.GetComponent<BlockController>())
                {
                    if (item.GetComponent<BlockController>().blockData.id == blockData.id)
                    {
                        item.GetComponent<BoxCollider>().enabled = true;
                    }
                    else 
                    {
                        item.GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
        }
        //Setting the dimensions based on the direction of sliding
        string displayDir = string.Empty;
        // Arrays are indexed [y, x]. Example: a block at x=2, y=4 moving Up by 3 takes its shadow
        // position from blockPosition[1, 2] and sets target to 1.
        if (ControlCenter.Instance.HintMoves[0].dir == BoardData.Direction.Up)
        {
            displayDir = "Unblock_Hint_Block_Arrow_Up";
            position = ControlCenter.Instance.blockPosition[blockData.y - ControlCenter.Instance.HintMoves[0].distance, blockData.x];
            target=blockData.y - ControlCenter.Instance.HintMoves[0].distance;
        }
        if (ControlCenter.Instance.HintMoves[0].dir == BoardData.Direction.Down)
        {
            displayDir = "Unblock_Hint_Block_Arrow_Down";
            position = ControlCenter.Instance.blockPosition[blockData.y + ControlCenter.Instance.HintMoves[0].distance, blockData.x];
            target=blockData.y + ControlCenter.Instance.HintMoves[0].distance;
        }
        if (ControlCenter.Instance.HintMoves[0].dir == BoardData.Direction.Left)
        {
            displayDir = "Unblock_Hint_Block_Arrow_Left";
            position = ControlCenter.Instance.blockPosition[blockData.y, blockData.x - ControlCenter.Instance.HintMoves[0].distance];
            target=blockData.x - ControlCenter.Instance.HintMoves[0].distance;
        }
        if (ControlCenter.Instance.HintMoves[0].dir == BoardData.Direction.Right)
        {
            displayDir = "Unblock_Hint_Block_Arrow_Right";
            position = ControlCenter.Instance.blockPosition[blockData.y, blockData.x + ControlCenter.Instance.HintMoves[0].distance];
            target=blockData.x + ControlCenter.Instance.HintMoves[0].distance;
        }
        //The tutorial shows a hand instead of an arrow
        if (ControlCenter.Instance.IsTutorial)
        {
            // The shadow also starts from this sprite path, but its sprite is replaced further
            // down.
            displayDir = "hand";
        }

        #endregion
        #region InstantiateAndSetTween
        //First adding the blink sprite
        GameObject blinkObject = SetUpBoard.DrawGameObject("Sprites/Common/" + displayDir, ControlCenter.allGameObjects["Block_" + ControlCenter.Instance.HintMoves[0].id.ToString()].name, "Arrow", string.Empty, Vector3.zero, "MAINGAME", false, false, true);
        // A zero-duration fade to alpha 0, then an endless fade to 1 over one second. With
        // DOTween's default restart looping, the arrow snaps back to transparent on every loop.
        DOTween.ToAlpha(() => blinkObject.GetComponent<SpriteRenderer>().color, x => blinkObject.GetComponent<SpriteRenderer>().color = x, 0f, 0f);
        DOTween.ToAlpha(() => blinkObject.GetComponent<SpriteRenderer>().color, x => blinkObject.GetComponent<SpriteRenderer>().color = x, 1f, 1f).SetLoops(-1).SetId("Blink");
        if (ControlCenter.Instance.IsTutorial)
        {
            // The tutorial hand is drawn at half size and offset from the block.
            blinkObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            blinkObject.transform.localPosition += new Vector3(1f, -1f, -1.83f);
        }
        //Adding the animating arrow
        if (ControlCenter.Instance.HintMoves[0].dir == BoardData.Direction.Right)
        {
            // Right and Down slide from the current local position to ±1.5. Left and Up first jump
            // to the far end with a zero-duration move, then slide back, so each arrow travels in
            // its move's direction.
            blinkObject.transform.DOLocalMoveX(1.5f, 1f).SetLoops(-1).SetId("Arrow");
        }
        if (ControlCenter.Instance.HintMoves[0].dir == BoardData.Direction.Left)
        {
            blinkObject.transform.DOLocalMoveX(1.5f, 0f);
            blinkObject.transform.DOLocalMoveX(0.2f, 1f).SetLoops(-1).SetId("Arrow");
        }
        if (ControlCenter.Instance.HintMoves[0].dir == BoardData.Direction.Up)
        {
            blinkObject.transform.DOLocalMoveY(-1.5f, 0f);
            blinkObject.transform.DOLocalMoveY(0f, 1f).SetLoops(-1).SetId("Arrow");
        }
        if (ControlCenter.Instance.HintMoves[0].dir == BoardData.Direction.Down)
        {
            blinkObject.transform.DOLocalMoveY(-1.5f, 1f).SetLoops(-1).SetId("Arrow");
        }
        //Now adding the shadow object
        GameObject shadowObject = SetUpBoard.DrawGameObject("Sprites/Common/" + displayDir, string.Empty, "Shadow", "Block", Vector3.zero, "MAINGAME", false, false, true);
        // Unlike the arrow, the shadow fades in once over half a second and does not loop.
        DOTween.ToAlpha(() => shadowObject.GetComponent<SpriteRenderer>().color, x => shadowObject.GetComponent<SpriteRenderer>().color = x, 0f, 0f);
        DOTween.ToAlpha(() => shadowObject.GetComponent<SpriteRenderer>().color, x => shadowObject.GetComponent<SpriteRenderer>().color = x, 1f, 0.5f);
        //Setting the shadow object sprite
        if (blockData.isHorizontal)
        {
            // A length of 2 picks the _2 shadow sprite; any other length gets the _3 sprite.
            shadowObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Common/" + (blockData.length == 2 ? "Unblock_Hint_Block_Shadow_H_2" : "Unblock_Hint_Block_Shadow_H_3"));
        }
        else if (!blockData.isHorizontal)
        {
            shadowObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Common/" + (blockData.length == 2 ? "Unblock_Hint_Block_Shadow_V_2" : "Unblock_Hint_Block_Shadow_V_3"));
        }
        // Overrides the depth that came from blockPosition, so the shadow sits at z 9.
        position.z = 9f;
        shadowObject.transform.position = position;
        #endregion
        //At last we are removing the element from the list
        ControlCenter.Instance.currentHintDir = ControlCenter.Instance.HintMoves[0].dir;
        // The direction is saved to currentHintDir before the move is removed, so it is still
        // available after this call.
        ControlCenter.Instance.HintMoves.RemoveAt(0);
        if (ControlCenter.Instance.IsTutorial)
        {
            // In the tutorial this brings the shadow's depth from 9 to about -0.14.
            shadowObject.transform.position += new Vector3(0f, 0f, -9.14f);
            // On the last tutorial move, the objects registered under Arrow and Shadow are
            // destroyed right away, because "Blink" has only just started. The tutorial path then
            // fades to full opacity in 0.2 s, and TutorialController's hand animation takes over.
            if (ControlCenter.Instance.HintMoves.Count == 0 && DOTween.IsTweening("Blink"))
            {
                ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["Arrow"]);
                ControlCenter.DestroyGameObject(ControlCenter.allGameObjects["Shadow"]);
                DOTween.ToAlpha(() => ControlCenter.allGameObjects["Tutorialpath"].GetComponent<SpriteRenderer>().color, x => ControlCenter.allGameObjects["Tutorialpath"].GetComponent<SpriteRenderer>().color = x, 1f, 0.2f);
                TutorialController.HandAndArrowAnimation();
            }
        }
        // 0 tells the caller that a hint was shown.
        return 0;
    }
}
