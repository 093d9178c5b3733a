/*
 * Each instance is one cell of a placement board. It tracks whether the cell holds a cube and
 * decides which of 29 numbered block shapes, 0 to 28, could be placed with this cell as the
 * anchor. Every shape is a fixed set of indices into _gridControl, where index 0 is this cell and
 * the other slots are surrounding cells; the same sets are repeated in GridNumSet, GuidOn,
 * ReviewBlockOn and BlockOn. A collider tagged MoveBlock entering the trigger records its number
 * and shows a preview, and BlockDown later places that shape only if GridNumSet has listed the
 * number as free, then hands control back to GameManager. The revert slots and CubeExplode let the
 * cell be restored or cleared after a move.
 */
using System.Collections.Generic;
using UnityEngine;
using UI = UnityEngine.UI;
public class GridControl : MonoBehaviour
{
    /// <summary>
    /// True while this cell holds a placed cube. GridNumSet on this and other cells reads it to
    /// decide which shapes fit, so it has to change together with the cube object's active state,
    /// as MakeCube, Revert and CubeExplode do.
    /// </summary>
    public bool cubeOn;
    /// <summary>
    /// Shape number parsed from the name of the last MoveBlock collider that entered this cell.
    /// BlockDown places this shape, and the value stays as it is (0 before any trigger) until
    /// another such collider enters.
    /// </summary>
    int blockNum;
    /// <summary>
    /// Cells a shape can cover relative to this one: slot 0 is this cell, and the shape tables
    /// below read slots 1 to 12, so those lookups need at least 13 entries to stay in range. Awake
    /// overwrites every slot, so values set before it runs do not survive.
    /// </summary>
    public GridControl[] _gridControl;
    public GameObject cube;
    /// <summary>
    /// Hidden together with cube whenever CubeExplode clears this cell.
    /// </summary>
    public GameObject stageCube;
    /// <summary>
    /// Holds the colour number of this cell's cube; RevertSave and CubeExplode read it, and
    /// MakeCube and Revert write it.
    /// </summary>
    public CubeControl _cubeControl;
    public CubeReviewControl _cubeReviewControl;
    public GameObject cubeReview;
    /// <summary>
    /// Found by tag in Awake; scoring, turn changes, sounds and guide updates all go through it.
    /// </summary>
    GameManager _gameManager;
    /// <summary>
    /// Shape numbers that currently fit with this cell as anchor. GridNumSet rebuilds it from
    /// scratch in ascending order with no duplicates, and BlockDown, ReviewOn and GameOverCheck act
    /// only on numbers found here.
    /// </summary>
    public List<int> gridNumPool = new List<int>();
    /// <summary>
    /// Size of gridNumPool at the last Test call, kept beside the test array.
    /// </summary>
    public int count;
    /// <summary>
    /// Saved colour numbers for undo, with -1 meaning the cell was empty. RevertSave writes slot 0
    /// and Revert reads slot 1.
    /// </summary>
    public int[] revertCubeNum = new int[5];
    /// <summary>
    /// Used inside BlockDown only, to remember whether the search found a matching shape.
    /// </summary>
    bool blockDownAble;
    /// <summary>
    /// Set true by GameOverCheck on this cell and on every cell in GameManager._gridControl once a
    /// tested shape fits; nothing in this class sets it back to false.
    /// </summary>
    public bool gameOverCheck;

    /// <summary>
    /// Marker object that GuidOn switches on for each covered cell, tinted through
    /// guideReviewSpriteRenderer.
    /// </summary>
    public GameObject guideReview;
    public SpriteRenderer guideReviewSpriteRenderer;
    #region Test
    /// <summary>
    /// Copy of gridNumPool padded with -1. It is sized 29 because GridNumSet can add at most the 29
    /// shape numbers 0 to 28, so Test never writes past its end.
    /// </summary>
    public int[] test = new int[29];
    #endregion
    #region 무르기
    /// <summary>
    /// Records this cell's state into slot 0: the cube's colour number when occupied, otherwise -1,
    /// the same empty marker that Revert checks for.
    /// </summary>
    public void RevertSave()
    {
        if (cubeOn)
        {
            revertCubeNum[0] = _cubeControl.colorNum;
        }
        else
        {
            revertCubeNum[0] = -1;
        }
    }
    /// <summary>
    /// Marks every undo slot as empty, so reading any of them afterwards gives the empty case
    /// rather than an old colour.
    /// </summary>
    public void RevertReset()
    {
        for (int i = 0; i < revertCubeNum.Length; i++)
        {
            revertCubeNum[i] = -1;
        }
    }
    /// <summary>
    /// Restores from slot 1, not from the slot 0 that RevertSave writes. A value of -1 hides the
    /// cube and clears cubeOn. Any other value becomes the colour number, ColorSet is called, and
    /// the cube is shown with cubeOn set, so the flag always ends in step with what is visible.
    /// </summary>
    public void Revert()
    {
        if (revertCubeNum[1] == -1)
        {
            cube.SetActive(false);
            cubeOn = false;
        }
        else
        {
            // The colour number is assigned before ColorSet runs, so that call sees the restored
            // value.
            _cubeControl.colorNum = revertCubeNum[1];
            _cubeControl.ColorSet();
            cube.SetActive(true);
            cubeOn = true;
        }
    }
    #endregion
    /// <summary>
    /// Looks up the GameManager by its tag. If no object with that tag exists, FindWithTag returns
    /// null and the GetComponent call throws. Every slot is first pointed at the manager's
    /// cubeOffGridControl, and then slot 0 is pointed at the GridControl on this object, so at the
    /// end of Awake every slot except 0 refers to that one shared cell.
    /// </summary>
    void Awake()
    {
        _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        for (int i = 0; i < _gridControl.Length; i++)
        {
            // Filling every slot with one shared cell keeps each shape lookup non-null even for
            // neighbours that have not been assigned.
            _gridControl[i] = _gameManager.cubeOffGridControl;
        }
        _gridControl[0] = gameObject.GetComponent<GridControl>();
    }
    /// <summary>
    /// Only colliders tagged MoveBlock count. The manager is told this cell is the current target
    /// first. The collider's name is then parsed as the shape number, so such objects must be named
    /// with a plain integer such as 12, or int.Parse throws a FormatException. The preview appears
    /// only if that number is already in gridNumPool, which needs GridNumSet to have run for the
    /// current board.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "MoveBlock")
        {
            _gameManager.GridSet(_gridControl[0]);
            blockNum = int.Parse(coll.name);
            ReviewOn(blockNum);
        }
    }
    /// <summary>
    /// Clears and rebuilds gridNumPool: each test adds its shape number when every slot that shape
    /// covers has cubeOn false. The slot sets here must match those in GuidOn, ReviewBlockOn and
    /// BlockOn, or an accepted shape would preview or place cubes on different cells. For example,
    /// if only slot 7 is occupied, the shapes that avoid slot 7 pass: 0, 1, 3, 4, 8, 10, 12, 18,
    /// 19, 22, 23 and 25, so count later becomes 12.
    /// </summary>
    public void GridNumSet()
    {
        gridNumPool.Clear();
        // Shapes 0 to 2 use this cell alone or with one more cell, slot 1 for shape 1 and slot 7
        // for shape 2.
        if (!_gridControl[0].cubeOn)
        {
            gridNumPool.Add(0);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[1].cubeOn)
        {
            gridNumPool.Add(1);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[7].cubeOn)
        {
            gridNumPool.Add(2);
        }

        // Shapes 3 to 8 each need three cells, 9 to 15 four, 16 to 25 five, 26 and 27 six, and 28
        // all nine slots. These counts are the scores that BlockOn awards.
        if (!_gridControl[0].cubeOn && !_gridControl[1].cubeOn && !_gridControl[3].cubeOn)
        {
            gridNumPool.Add(3);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[3].cubeOn && !_gridControl[5].cubeOn)
        {
            gridNumPool.Add(4);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[7].cubeOn && !_gridControl[5].cubeOn)
        {
            gridNumPool.Add(5);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[1].cubeOn && !_gridControl[7].cubeOn)
        {
            gridNumPool.Add(6);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[3].cubeOn && !_gridControl[7].cubeOn)
        {
            gridNumPool.Add(7);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[1].cubeOn && !_gridControl[5].cubeOn)
        {
            gridNumPool.Add(8);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[1].cubeOn && !_gridControl[8].cubeOn && !_gridControl[7].cubeOn)
        {
            gridNumPool.Add(9);
        }
        // Shapes 10, 11, 24 and 25 are the only tests that read past slot 8: 10 uses slot 9, 11
        // uses slot 12, 24 uses slots 12 and 10, and 25 uses slots 9 and 11.
        if (!_gridControl[0].cubeOn && !_gridControl[1].cubeOn && !_gridControl[9].cubeOn && !_gridControl[5].cubeOn)
        {
            gridNumPool.Add(10);
        }
        if (!_gridControl[0].cubeOn && !_gridControl[3].cubeOn && !_gridControl[7].cubeOn && !_gridControl[12].cubeOn)
        {
            gridNumPool.Add(11);
        }
        if (!_gridControl[8].cubeOn && !_gridControl[1].cubeOn && !_gridControl[0].cubeOn && !_gridControl[3].cubeOn)
        {
            gridNumPool.Add(12);
        }
        if (!_gridControl[1].cubeOn && !_gridControl[0].cubeOn && !_gridControl[7].cubeOn && !_gridControl[6].cubeOn)
        {
            gridNumPool.Add(13);
        }
        if (!_gridControl[8].cubeOn && !_gridControl[7].cubeOn && !_gridControl[0].cubeOn && !_gridControl[5].cubeOn)
        {
            gridNumPool.Add(14);
        }
        if (!_gridControl[2].cubeOn && !_gridControl[1].cubeOn && !_gridControl[0].cubeOn && !_gridControl[7].cubeOn)
        {
            gridNumPool.Add(15);
        }
        // Shapes 16 to 19 are the only ones that leave out slot 0, so they can pass even while
        // this cell itself holds a cube.
        if (!_gridControl[8].cubeOn && !_gridControl[7].cubeOn && !_gridControl[6].cubeOn && !_gridControl[5].cubeOn && !_gridControl[4].cubeOn)
        {
            gridNumPool.Add(16);
        }
        if (!_gridControl[8].cubeOn && !_gridControl[1].cubeOn && !_gridControl[2].cubeOn && !_gridControl[7].cubeOn && !_gridControl[6].cubeOn)
        {
            gridNumPool.Add(17);
        }
        if (!_gridControl[8].cubeOn && !_gridControl[1].cubeOn && !_gridControl[2].cubeOn && !_gridControl[3].cubeOn && !_gridControl[4].cubeOn)
        {
            gridNumPool.Add(18);
        }
        if (!_gridControl[2].cubeOn && !_gridControl[3].cubeOn && !_gridControl[4].cubeOn && !_gridControl[5].cubeOn && !_gridControl[6].cubeOn)
        {
            gridNumPool.Add(19);
        }
        if (!_gridControl[8].cubeOn && !_gridControl[7].cubeOn && !_gridControl[0].cubeOn && !_gridControl[5].cubeOn && !_gridControl[4].cubeOn)
        {
            gridNumPool.Add(20);
        }
        if (!_gridControl[2].cubeOn && !_gridControl[1].cubeOn && !_gridControl[0].cubeOn && !_gridControl[7].cubeOn && !_gridControl[6].cubeOn)
        {
            gridNumPool.Add(21);
        }
        if (!_gridControl[8].cubeOn && !_gridControl[1].cubeOn && !_gridControl[0].cubeOn && !_gridControl[3].cubeOn && !_gridControl[4].cubeOn)
        {
            gridNumPool.Add(22);
        }
        if (!_gridControl[2].cubeOn && !_gridControl[3].cubeOn && !_gridControl[0].cubeOn && !_gridControl[5].cubeOn && !_gridControl[6].cubeOn)
        {
            gridNumPool.Add(23);
        }
        if (!_gridControl[12].cubeOn && !_gridControl[7].cubeOn && !_gridControl[0].cubeOn && !_gridControl[3].cubeOn && !_gridControl[10].cubeOn)
        {
            gridNumPool.Add(24);
        }
        if (!_gridControl[9].cubeOn && !_gridControl[1].cubeOn && !_gridControl[0].cubeOn && !_gridControl[5].cubeOn && !_gridControl[11].cubeOn)
        {
            gridNumPool.Add(25);
        }
        if (!_gridControl[8].cubeOn && !_gridControl[1].cubeOn && !_gridControl[0].cubeOn && !_gridControl[7].cubeOn && !_gridControl[6].cubeOn && !_gridControl[5].cubeOn)
        {
            gridNumPool.Add(26);
        }
        if (!_gridControl[8].cubeOn && !_gridControl[1].cubeOn && !_gridControl[2].cubeOn && !_gridControl[3].cubeOn && !_gridControl[0].cubeOn && !_gridControl[7].cubeOn)
        {
            gridNumPool.Add(27);
        }
        // Shape 28 needs every slot from 0 to 8 empty, so a single occupied cell among them
        // removes it.
        if (!_gridControl[8].cubeOn && !_gridControl[1].cubeOn && !_gridControl[2].cubeOn && !_gridControl[3].cubeOn && !_gridControl[4].cubeOn && !_gridControl[5].cubeOn && !_gridControl[6].cubeOn && !_gridControl[7].cubeOn && !_gridControl[0].cubeOn)
        {
            gridNumPool.Add(28);
        }
        // Runs last so the copy in test always matches the list just built.
        Test();
    }
    /// <summary>
    /// Copies gridNumPool into the fixed test array and writes -1 into every remaining slot, so
    /// numbers from an earlier, longer list do not linger. With a pool of 0, 3 and 5, test becomes
    /// 0, 3, 5 followed by 26 entries of -1, and count is 3.
    /// </summary>
    public void Test()
    {
        count = gridNumPool.Count;
        for (int i = 0; i < gridNumPool.Count; i++)
        {
            test[i] = gridNumPool[i];
        }
        for (int i = gridNumPool.Count; i < test.Length; i++)
        {
            test[i] = -1;
        }
    }
    /// <summary>
    /// Commits the shape in blockNum at this cell. With fewer than two slots, the block is sent
    /// back through the manager's BlockBackButton listeners. Otherwise the shape is placed only
    /// when blockNum appears in gridNumPool: BlockOn fills the cells and adds score, and then the
    /// baseFalseButton listeners run, the turn advances and the drop sound plays, in that order. If
    /// nothing matches, the block is sent back.
    /// </summary>
    public void BlockDown()
    {
        // Reset on every call, so a success left over from an earlier drop cannot skip the
        // send-back.
        blockDownAble = false;
        if (_gridControl.Length < 2)
        {
            // onClick.Invoke runs the button's listeners as if it had been clicked, without any
            // user input.
            _gameManager.BlockBackButton.onClick.Invoke();
        }
        else
        {
            for (int i = 0; i < gridNumPool.Count; i++)
            {
                if (blockNum == gridNumPool[i])
                {
                    BlockOn(blockNum);
                    blockDownAble = true;
                    _gameManager.baseFalseButton.onClick.Invoke();
                    _gameManager.NextTurn();
                    _gameManager.CubeDownSoundPlay();
                    // Stops at the first match; gridNumPool holds each number once, so BlockOn and
                    // NextTurn run at most once per drop.
                    break;
                }
            }
            if (!blockDownAble)
            {
                _gameManager.BlockBackButton.onClick.Invoke();
            }
        }
    }
    /// <summary>
    /// Turns this cell into an occupied one. The shape number doubles as the colour number, the
    /// cube object is shown, and cubeOn is set so later GridNumSet calls treat the cell as taken.
    /// </summary>
    public void MakeCube(int num)
    {
        _cubeControl.colorNum = num;
        cube.SetActive(true);
        cubeOn = true;
    }
    /// <summary>
    /// Shows the preview cube with the shape number as its colour number. It does not touch cubeOn,
    /// so a preview never blocks a shape in GridNumSet.
    /// </summary>
    public void MakeReview(int num)
    {
        _cubeReviewControl.colorNum = num;
        cubeReview.SetActive(true);
    }
    /// <summary>
    /// Draws the preview only when num is in gridNumPool; a shape that does not fit shows nothing
    /// at all.
    /// </summary>
    public void ReviewOn(int num)
    {
        for (int i = 0; i < gridNumPool.Count; i++)
        {
            if (num == gridNumPool[i])
            {
                ReviewBlockOn(num);
                break;
            }
        }
    }
    /// <summary>
    /// Tests whether shape num fits at this cell, using the current gridNumPool. On a match it sets
    /// this cell's flag and the manager's blockAble, passes this object's name parsed as an integer
    /// to GuideBlockSet (so cell objects must be named with integers), sets gameOverCheck on every
    /// cell the manager lists, and stops. Every entry checked before the match, or every entry when
    /// none matches, calls GuideBlockSet(-1): with a pool of 0, 3 and 5 and num 5, that is two
    /// calls with -1 and then one with the cell's number. An empty pool makes no call.
    /// </summary>
    public void GameOverCheck(int num)
    {
        for (int i = 0; i < gridNumPool.Count; i++)
        {
            if (num == gridNumPool[i])
            {
                gameOverCheck = true;
                _gameManager.blockAble = true;
                _gameManager.GuideBlockSet(int.Parse(gameObject.name));
                for (int j = 0; j < _gameManager._gridControl.Length; j++)
                {
                    _gameManager._gridControl[j].gameOverCheck = true;
                }
                break;
            }
            _gameManager.GuideBlockSet(-1);
        }
    }
    /// <summary>
    /// Shows guide markers on the cells of shape num and tints them all with cubeColor[num * 4].
    /// cubeColor is read in steps of four per shape, so shape 28 reads index 112 and the list needs
    /// at least 113 entries. No fit check is made here, the markers are only switched on and never
    /// off by this class, and a num outside 0 to 28 matches no branch and changes nothing.
    /// </summary>
    public void GuidOn(int num)
    {
        if (num == 0)
        {
            _gridControl[0].guideReview.SetActive(true);
            // With num 0 the index is 0; every line in this method uses the same num * 4
            // expression, so one shape always gets one colour.
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 1)
        {
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 2)
        {
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 3)
        {
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 4)
        {
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 5)
        {
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 6)
        {
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 7)
        {
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 8)
        {
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 9)
        {
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 10)
        {
            // Shape 10 reaches slot 9, one of the slots beyond 8 that these tables read.
            _gridControl[9].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[9].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 11)
        {
            _gridControl[12].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[12].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 12)
        {
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 13)
        {
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[6].guideReview.SetActive(true);
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[6].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 14)
        {
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 15)
        {
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[2].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[2].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 16)
        {
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[6].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[4].guideReview.SetActive(true);
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[6].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[4].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 17)
        {
            _gridControl[2].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[6].guideReview.SetActive(true);
            _gridControl[2].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[6].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 18)
        {
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[2].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[4].guideReview.SetActive(true);
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[2].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[4].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 19)
        {
            _gridControl[2].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[4].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[6].guideReview.SetActive(true);
            _gridControl[2].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[4].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[6].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 20)
        {
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[4].guideReview.SetActive(true);
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[4].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 21)
        {
            _gridControl[2].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[6].guideReview.SetActive(true);
            _gridControl[2].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[6].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 22)
        {
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[4].guideReview.SetActive(true);
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[4].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 23)
        {
            _gridControl[2].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[6].guideReview.SetActive(true);
            _gridControl[2].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[6].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 24)
        {
            // Shape 24 reaches slots 12 and 10, the farthest slots any shape uses.
            _gridControl[12].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[10].guideReview.SetActive(true);
            _gridControl[12].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[10].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 25)
        {
            _gridControl[9].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[11].guideReview.SetActive(true);
            _gridControl[9].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[11].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 26)
        {
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[6].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[6].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 27)
        {
            _gridControl[2].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[2].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
        else if (num == 28)
        {
            // Shape 28 covers the full set of slots 0 to 8, as in GridNumSet.
            _gridControl[0].guideReview.SetActive(true);
            _gridControl[1].guideReview.SetActive(true);
            _gridControl[2].guideReview.SetActive(true);
            _gridControl[3].guideReview.SetActive(true);
            _gridControl[4].guideReview.SetActive(true);
            _gridControl[5].guideReview.SetActive(true);
            _gridControl[6].guideReview.SetActive(true);
            _gridControl[7].guideReview.SetActive(true);
            _gridControl[8].guideReview.SetActive(true);
            _gridControl[0].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[1].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[2].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[3].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[4].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[5].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[6].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[7].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
            _gridControl[8].guideReviewSpriteRenderer.color = _gameManager.cubeColor[num * 4];
        }
    }
    /// <summary>
    /// Clears this cell and plays one pooled explosion effect at its position. The first inactive
    /// entry of GameManager.explodeEffectPool is moved here, and the entry at the same index in
    /// explodeEffectManagerPool gets the colour, so the two static lists must stay index-aligned.
    /// If every effect is already active, none plays, but the cell is still cleared.
    /// </summary>
    public void CubeExplode()
    {
        cubeOn = false;
        for (int i = 0; i < GameManager.explodeEffectPool.Count; i++)
        {
            if (!GameManager.explodeEffectPool[i].activeSelf)
            {
                GameManager.explodeEffectPool[i].transform.position = transform.position;
                // Checked before the cube is hidden below. A live cube gives its own colour,
                // cubeColor[colorNum * 4], and otherwise stageBlockColor is used. Hiding the cube
                // first would make every explosion take stageBlockColor.
                if (cube.activeSelf)
                {
                    GameManager.explodeEffectManagerPool[i]._color = _gameManager.cubeColor[_cubeControl.colorNum * 4];
                }
                else
                {
                    GameManager.explodeEffectManagerPool[i]._color = _gameManager.stageBlockColor;
                }
                GameManager.explodeEffectPool[i].SetActive(true);
                break;
            }
        }
        // Both the placed cube and the stage cube are hidden, whichever colour was chosen, while
        // cubeOn was already cleared above.
        cube.SetActive(false);
        stageCube.SetActive(false);
    }
    /// <summary>
    /// Calls MakeReview on each slot of shape num, using the same slot sets as GridNumSet. There is
    /// no fit check here; ReviewOn filters by gridNumPool before calling it. A num outside 0 to 28
    /// does nothing.
    /// </summary>
    public void ReviewBlockOn(int num)
    {
        if (num == 0)
        {
            _gridControl[0].MakeReview(num);
        }
        else if (num == 1)
        {
            _gridControl[0].MakeReview(num);
            _gridControl[1].MakeReview(num);
        }
        else if (num == 2)
        {
            _gridControl[0].MakeReview(num);
            _gridControl[7].MakeReview(num);
        }
        else if (num == 3)
        {
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[3].MakeReview(num);
        }
        else if (num == 4)
        {
            _gridControl[0].MakeReview(num);
            _gridControl[3].MakeReview(num);
            _gridControl[5].MakeReview(num);
        }
        else if (num == 5)
        {
            // Shape 5 lists its slots as 0, 5, 7 here and as 0, 7, 5 elsewhere; each slot is
            // handled on its own, so the order does not change the result.
            _gridControl[0].MakeReview(num);
            _gridControl[5].MakeReview(num);
            _gridControl[7].MakeReview(num);
        }
        else if (num == 6)
        {
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[7].MakeReview(num);
        }
        else if (num == 7)
        {
            _gridControl[7].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[3].MakeReview(num);
        }
        else if (num == 8)
        {
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[5].MakeReview(num);
        }
        else if (num == 9)
        {
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[8].MakeReview(num);
            _gridControl[7].MakeReview(num);
        }
        else if (num == 10)
        {
            _gridControl[9].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[5].MakeReview(num);
        }
        else if (num == 11)
        {
            _gridControl[12].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[3].MakeReview(num);
        }
        else if (num == 12)
        {
            _gridControl[8].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[3].MakeReview(num);
        }
        else if (num == 13)
        {
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[6].MakeReview(num);
        }
        else if (num == 14)
        {
            _gridControl[8].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[5].MakeReview(num);
        }
        else if (num == 15)
        {
            _gridControl[1].MakeReview(num);
            _gridControl[2].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[7].MakeReview(num);
        }
        else if (num == 16)
        {
            // Shapes 16 to 19 preview around this cell without marking slot 0 itself.
            _gridControl[8].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[6].MakeReview(num);
            _gridControl[5].MakeReview(num);
            _gridControl[4].MakeReview(num);
        }
        else if (num == 17)
        {
            _gridControl[2].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[8].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[6].MakeReview(num);
        }
        else if (num == 18)
        {
            _gridControl[8].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[2].MakeReview(num);
            _gridControl[3].MakeReview(num);
            _gridControl[4].MakeReview(num);
        }
        else if (num == 19)
        {
            _gridControl[2].MakeReview(num);
            _gridControl[3].MakeReview(num);
            _gridControl[4].MakeReview(num);
            _gridControl[5].MakeReview(num);
            _gridControl[6].MakeReview(num);
        }
        else if (num == 20)
        {
            _gridControl[8].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[5].MakeReview(num);
            _gridControl[4].MakeReview(num);
        }
        else if (num == 21)
        {
            _gridControl[2].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[6].MakeReview(num);
        }
        else if (num == 22)
        {
            _gridControl[8].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[3].MakeReview(num);
            _gridControl[4].MakeReview(num);
        }
        else if (num == 23)
        {
            _gridControl[2].MakeReview(num);
            _gridControl[3].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[5].MakeReview(num);
            _gridControl[6].MakeReview(num);
        }
        else if (num == 24)
        {
            _gridControl[12].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[3].MakeReview(num);
            _gridControl[10].MakeReview(num);
        }
        else if (num == 25)
        {
            _gridControl[9].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[5].MakeReview(num);
            _gridControl[11].MakeReview(num);
        }
        else if (num == 26)
        {
            _gridControl[1].MakeReview(num);
            _gridControl[8].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[6].MakeReview(num);
            _gridControl[5].MakeReview(num);
        }
        else if (num == 27)
        {
            _gridControl[2].MakeReview(num);
            _gridControl[3].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[0].MakeReview(num);
            _gridControl[8].MakeReview(num);
            _gridControl[7].MakeReview(num);
        }
        else if (num == 28)
        {
            _gridControl[0].MakeReview(num);
            _gridControl[1].MakeReview(num);
            _gridControl[2].MakeReview(num);
            _gridControl[3].MakeReview(num);
            _gridControl[4].MakeReview(num);
            _gridControl[5].MakeReview(num);
            _gridControl[6].MakeReview(num);
            _gridControl[7].MakeReview(num);
            _gridControl[8].MakeReview(num);
        }
    }
    /// <summary>
    /// Places shape num by calling MakeCube on each covered slot, which marks those cells occupied,
    /// and then adds score equal to the number of cells covered, from 1 for shape 0 up to 9 for
    /// shape 28. BlockDown calls it only after finding num in gridNumPool; any other caller places
    /// cubes without a fit check. A num outside 0 to 28 places nothing and adds no score.
    /// </summary>
    public void BlockOn(int num)
    {
        if (num == 0)
        {
            // MakeCube runs on whatever cell each slot refers to; a slot still holding the shared
            // cubeOffGridControl fills that shared cell.
            _gridControl[0].MakeCube(num);
            _gameManager.ScoreUp(1);
        }
        else if (num == 1)
        {
            _gridControl[0].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gameManager.ScoreUp(2);
        }
        else if (num == 2)
        {
            _gridControl[0].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gameManager.ScoreUp(2);
        }
        else if (num == 3)
        {
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gameManager.ScoreUp(3);
        }
        else if (num == 4)
        {
            _gridControl[0].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gameManager.ScoreUp(3);
        }
        else if (num == 5)
        {
            _gridControl[0].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gameManager.ScoreUp(3);
        }
        else if (num == 6)
        {
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gameManager.ScoreUp(3);
        }
        else if (num == 7)
        {
            _gridControl[7].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gameManager.ScoreUp(3);
        }
        else if (num == 8)
        {
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gameManager.ScoreUp(3);
        }
        else if (num == 9)
        {
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[8].MakeCube(num);
            _gridControl[7].MakeCube(num);
            // Four-cell shapes 9 to 15 each score 4.
            _gameManager.ScoreUp(4);
        }
        else if (num == 10)
        {
            _gridControl[9].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gameManager.ScoreUp(4);
        }
        else if (num == 11)
        {
            _gridControl[12].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gameManager.ScoreUp(4);
        }
        else if (num == 12)
        {
            _gridControl[8].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gameManager.ScoreUp(4);
        }
        else if (num == 13)
        {
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[6].MakeCube(num);
            _gameManager.ScoreUp(4);
        }
        else if (num == 14)
        {
            _gridControl[8].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gameManager.ScoreUp(4);
        }
        else if (num == 15)
        {
            _gridControl[1].MakeCube(num);
            _gridControl[2].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gameManager.ScoreUp(4);
        }
        else if (num == 16)
        {
            _gridControl[8].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[6].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gridControl[4].MakeCube(num);
            // Five-cell shapes 16 to 25 each score 5, including 16 to 19, which leave slot 0
            // empty.
            _gameManager.ScoreUp(5);
        }
        else if (num == 17)
        {
            _gridControl[2].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[8].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[6].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 18)
        {
            _gridControl[8].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[2].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gridControl[4].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 19)
        {
            _gridControl[2].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gridControl[4].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gridControl[6].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 20)
        {
            _gridControl[8].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gridControl[4].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 21)
        {
            _gridControl[2].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[6].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 22)
        {
            _gridControl[8].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gridControl[4].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 23)
        {
            _gridControl[2].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gridControl[6].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 24)
        {
            _gridControl[12].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gridControl[10].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 25)
        {
            _gridControl[9].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gridControl[11].MakeCube(num);
            _gameManager.ScoreUp(5);
        }
        else if (num == 26)
        {
            _gridControl[1].MakeCube(num);
            _gridControl[8].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[6].MakeCube(num);
            _gridControl[5].MakeCube(num);
            // Six-cell shapes 26 and 27 each score 6.
            _gameManager.ScoreUp(6);
        }
        else if (num == 27)
        {
            _gridControl[2].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[0].MakeCube(num);
            _gridControl[8].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gameManager.ScoreUp(6);
        }
        else if (num == 28)
        {
            _gridControl[0].MakeCube(num);
            _gridControl[1].MakeCube(num);
            _gridControl[2].MakeCube(num);
            _gridControl[3].MakeCube(num);
            _gridControl[4].MakeCube(num);
            _gridControl[5].MakeCube(num);
            _gridControl[6].MakeCube(num);
            _gridControl[7].MakeCube(num);
            _gridControl[8].MakeCube(num);
            // Covering all nine slots from 0 to 8 scores 9, the largest amount any single shape
            // adds.
            _gameManager.ScoreUp(9);
        }
    }
}
