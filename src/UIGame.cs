/*
 * Builds and animates a tile grid. Awake scales cell spacing and tile scale to the screen aspect.
 * After SetSprite supplies sprites, DisplayMapPikachu turns an int map into tiles, empty
 * placeholder cells and one wave object per cell, and indexes every cell in both row lines and
 * column lines. When tiles are eaten, TypePlay slides the remaining tiles of the affected line by
 * MoveToPos according to a mode and removes the eaten ones, then after a delay fixPos and
 * GameController re-check the map. DisPlayWay lights a path from the pooled wave objects for a
 * time, and ChangColor tints objects briefly or permanently.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGame : MonoBehaviour
{
    /// <summary>
    /// Only the first UIGame to wake is stored; later instances leave it unchanged.
    /// </summary>
    public static UIGame instan = null;
    /// <summary>
    /// Passed to UICommon.ScaleObjAuto as the speed of each tile's scale animation.
    /// </summary>
    public float speedScale;

    /// <summary>
    /// Passed to ScaleObjAuto as the maximum scale, alongside the target scale v2_ScaleObjPikachu1.
    /// </summary>
    public Vector2 v2_ScaleMaxPikachu;
    public Vector2 v2_ScaleObjPikachu { get { return v2_ScaleObjPikachu1; } }
    /// <summary>
    /// Tile scale; Awake multiplies it by the aspect ratio, so the inspector value applies to the
    /// default aspect.
    /// </summary>
    [SerializeField]
    private Vector2 v2_ScaleObjPikachu1 = new Vector2(2.4f, 2.4f);

    public Vector2 v2_DisPikachu { get { return v2_DistanPikachu1; } }
    /// <summary>
    /// Gap between cell centres on x and y, scaled in Awake like the tile scale; every tile,
    /// placeholder and wave sits at (j * x, i * y) inside its parent.
    /// </summary>
    [SerializeField]
    private Vector2 v2_DistanPikachu1 = new Vector2(1.168f, 1.368f);

    [SerializeField]
    private GameObject obj_PikachuPrefabs;
    [SerializeField]
    private GameObject obj_WavePrefabs;

    /// <summary>
    /// Parent of the real tiles; each DisplayMapPikachu call creates a new one and points this
    /// field at it.
    /// </summary>
    private GameObject obj_ParentPikachu1;
    public GameObject obj_ParentPikachu
    {
        get { return obj_ParentPikachu1; }
    }

    /// <summary>
    /// Local x of the last column and local y of the last row, recorded while the border cells are
    /// built.
    /// </summary>
    private float width1;
    private float height1;
    public float width { get { return width1; } }
    public float height { get { return height1; } }

    /// <summary>
    /// Parent holding one wave object per cell, reused as a pool by DisPlayWay1.
    /// </summary>
    private GameObject obj_ParentWay1;
    public GameObject obj_ParentWay { get { return obj_ParentWay1; } }

    /// <summary>
    /// Each cell's object, tile or placeholder, appears once in a row line and once in a column
    /// line. Row lines run by rising x and column lines by rising y, so a lower index means further
    /// left or lower down.
    /// </summary>
    private List<PikachuLine> lis_PikachuRow = new List<PikachuLine>();
    private List<PikachuLine> lis_PikachuColum = new List<PikachuLine>();
    /// <summary>
    /// Local positions of all cells in row-major order, border included; fixPos scans them for
    /// gaps.
    /// </summary>
    [HideInInspector]
    public List<Vector3> lis_PosPikachu = new List<Vector3>();
    /// <summary>
    /// Sorting order of each cell, kept at the same index as its position in lis_PosPikachu.
    /// </summary>
    [HideInInspector]
    public List<int> lis_OrderLay = new List<int>();

    private List<Sprite> lis_BGPikachu1 = new List<Sprite>();
    private List<Sprite> lis_SprPikachu = new List<Sprite>();
    /// <summary>
    /// Midpoints of a row's x span and a column's y span, used by modes 3 and 4 to split a line
    /// into two halves.
    /// </summary>
    private float posMiddleRow, posMiddleColum;
    [HideInInspector]
    public GameObject obj_ParentPikachuOff = null;
    private GameObject obj_ParentPikachuBackGround;
    /// <summary>
    /// Static cursor into WaveParent's children, shared by every DisPlayWay1 run and reset to 0 by
    /// every Awake.
    /// </summary>
    private static int childWaveIndex;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
        // Runs on every instance, including one that was not stored in instan.
        SetDistanAndScalePikachu();
        childWaveIndex = 0;
        print("ChildWaveIndex: " + childWaveIndex);
    }

    

    /// <summary>
    /// ratio compares the screen's width-to-height to the default width-to-height. Example: a
    /// screen whose aspect is 0.9 of the default gives ratio 0.9, so the 1.168 spacing becomes
    /// about 1.051. The values are multiplied in place, so each call scales the result of the
    /// previous one again.
    /// </summary>
    void SetDistanAndScalePikachu()
    {
        float _width = Screen.width;
        float _height = Screen.height;
        float ratio = AnchorPoints.heightDefault * _width / (_height * AnchorPoints.widthDefault);

        v2_DistanPikachu1 = new Vector2(v2_DistanPikachu1.x * ratio, v2_DistanPikachu1.y * ratio);
        v2_ScaleObjPikachu1 = new Vector2(v2_ScaleObjPikachu1.x * ratio, v2_ScaleObjPikachu1.y * ratio);
    }

    /// <summary>
    /// Both lists are kept by reference, not copied. They must be set before DisplayMapPikachu,
    /// which indexes the tile list by map value and always takes the background at index 0.
    /// </summary>
    public void SetSprite(List<Sprite> lis_Pikachu, List<Sprite> lis_BGPikachu)
    {
        this.lis_SprPikachu = lis_Pikachu;
        this.lis_BGPikachu1 = lis_BGPikachu;
    }


    /// <summary>
    /// map must cover at least row by colum. Its outer ring becomes placeholders whatever it holds,
    /// so the playable area is (row - 2) by (colum - 2). Each call makes fresh parents and clears
    /// the line, position and order lists before filling them.
    /// </summary>
    public void DisplayMapPikachu(int[,] map, int row, int colum)
    {
        GameObject parentPikachu = new GameObject("PikachuParent");
        this.obj_ParentPikachu1 = parentPikachu;


        GameObject parentPikachuOff = new GameObject("PikachuOff");
        this.obj_ParentPikachuOff = parentPikachuOff;

        // Shifts the parent back by half the grid span so the grid is centred on the origin.
        // Example: colum 5 with spacing 1.168 gives x = -(4 * 1.168) / 2 = -2.336.
        parentPikachu.transform.position = new Vector2(-(colum - 1) * v2_DisPikachu.x / 2, -(row - 1) * v2_DisPikachu.y / 2);
        parentPikachuOff.transform.position = parentPikachu.transform.position;

        obj_ParentWay1 = new GameObject("WaveParent");
        // Same offset as the tile parent, so wave children use the same local cell positions.
        obj_ParentWay1.transform.position = new Vector2(-(colum - 1) * v2_DisPikachu.x / 2, -(row - 1) * v2_DisPikachu.y / 2);

        lis_PikachuRow.Clear();
        lis_PikachuColum.Clear();

        GameObject obj;
        // Order Lay
        int indexOrderLay = -1;
        // Each cell gets order indexOrderLay + indexOrderWave. indexOrderLay counts up across all
        // cells, and indexOrderWave drops by indexOrderLay after every row. For colum 3 the first
        // three rows get orders -4,-3,-2, then -3,-2,-1, then -5,-4,-3.
        int indexOrderWave = -colum;


        lis_PosPikachu.Clear();
        lis_OrderLay.Clear();
        for (int i = 0; i < row; i++)
        {
            PikachuLine lie_PikachuRow = new PikachuLine();
            lis_PikachuRow.Add(lie_PikachuRow);

            // The border ring and cells equal to CreatMap.n become empty placeholders; all other
            // cells get a tile.
            for (int j = 0; j < colum; j++)
            {
                // tạo hàn giới 

                if (i == 0 || j == 0 || i == row - 1 || j == colum - 1 || map[i, j] == CreatMap.n)
                {
                    // The j test comes first, so the bottom-right cell sets only width1, and
                    // height1 comes from the other cells of the last row.
                    if (j == colum - 1)
                    {
                        width1 = j * v2_DisPikachu.x;
                    }
                    else if (i == row - 1)
                    {
                        height1 = i * v2_DisPikachu.y;
                    }
                    // Placeholders named "0" keep every row and column line at full length, one
                    // entry per cell, which the column build below relies on.
                    GameObject objOff = new GameObject("0");
                    objOff.transform.SetParent(parentPikachuOff.transform);
                    objOff.transform.localPosition = new Vector2(j * v2_DisPikachu.x, i * v2_DisPikachu.y);
                    lis_PikachuRow[i].lis_PikachuLine.Add(objOff);
                }
                else
                {
                    // Neu la Object

                    obj = Instantiate(obj_PikachuPrefabs, obj_PikachuPrefabs.transform.position, Quaternion.identity) as GameObject;
                    // The map value indexes lis_SprPikachu, so every value used in the interior
                    // must be a valid index there.
                    obj.GetComponent<SpriteRenderer>().sprite = lis_SprPikachu[map[i, j]];
                    // Child 0 is the tile's background; its sortingOrder is the same value stored
                    // for this cell in lis_OrderLay.
                    obj.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = (indexOrderLay + indexOrderWave);

                    // The tile's name is its map value as text.
                    obj.name = "" + map[i, j];
                    obj.transform.SetParent(parentPikachu.transform);
                    obj.transform.localPosition = new Vector2(j * v2_DisPikachu.x, i * v2_DisPikachu.y);


                    obj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = lis_BGPikachu1[0];

                    lis_PikachuRow[i].lis_PikachuLine.Add(obj);

                    // Starts the tile growing toward v2_ScaleObjPikachu1 through UICommon, capped
                    // by v2_ScaleMaxPikachu.
                    UICommon.instan.ScaleObjAuto(obj, speedScale, v2_ScaleMaxPikachu, v2_ScaleObjPikachu1, 1000);
                }

                // Waviver

                GameObject waveObj = Instantiate(obj_WavePrefabs, this.transform.position, Quaternion.identity) as GameObject;
                // One wave per cell, border included, scaled by the tile scale times the prefab's
                // own scale; DisPlayWay1 later moves these onto path points.
                waveObj.transform.SetParent(obj_ParentWay1.transform);
                waveObj.transform.localPosition = new Vector2(j * v2_DisPikachu.x, i * v2_DisPikachu.y);
                waveObj.transform.localScale = new Vector2(v2_ScaleObjPikachu1.x * waveObj.transform.localScale.x, v2_ScaleObjPikachu1.y * waveObj.transform.localScale.y);


                // Stored for every cell with the prefab's z; fixPos later checks each of these
                // positions against both parents.
                lis_PosPikachu.Add(new Vector3(j * v2_DisPikachu.x, i * v2_DisPikachu.y, obj_PikachuPrefabs.transform.position.z));
                lis_OrderLay.Add(indexOrderLay + indexOrderWave);


                // indexOrderLay is never reset per row, so it keeps counting across the whole
                // grid.
                indexOrderLay++;
            }
            //end row
            indexOrderWave -= indexOrderLay;
        }

        // Column i collects entry i of every row, bottom row first; this works because each row
        // received exactly colum entries.
        for (int i = 0; i < lis_PikachuRow[0].lis_PikachuLine.Count; i++)
        {
            PikachuLine lie_PiKachuColum = new PikachuLine();
            lis_PikachuColum.Add(lie_PiKachuColum);

            for (int j = 0; j < lis_PikachuRow.Count; j++)
            {
                lis_PikachuColum[i].lis_PikachuLine.Add(lis_PikachuRow[j].lis_PikachuLine[i]);
            }
        }

        // Midpoint of row 0's first and last x, i.e. ((colum - 1) * spacing) / 2. Example: colum 5
        // gives 2 * 1.168 = 2.336.
        posMiddleRow = (lis_PikachuRow[0].lis_PikachuLine[0].transform.localPosition.x + 
            lis_PikachuRow[0].lis_PikachuLine[lis_PikachuRow[0].lis_PikachuLine.Count - 1].transform.localPosition.x) / 2;

        // The same midpoint along y, taken from column 0.
        posMiddleColum = (lis_PikachuColum[0].lis_PikachuLine[0].transform.localPosition.y +
            lis_PikachuColum[0].lis_PikachuLine[lis_PikachuColum[0].lis_PikachuLine.Count - 1].transform.localPosition.y) / 2;
    }

    /// <summary>
    /// Runs the path display as a coroutine, so this call returns at once.
    /// </summary>
    public void DisPlayWay(List<Vector3> lis_Point, GameObject obj_ParentWave, float timeDisplay)
    {
        StartCoroutine(DisPlayWay1(lis_Point, obj_ParentWave, timeDisplay));
    }

    /// <summary>
    /// Null entries are skipped. With isReturn true, each object is tinted and restored after a
    /// delay; with false, the tint stays.
    /// </summary>
    public void ChangColor(List<GameObject> lis_Obj, Color color, bool isReturn = true)
    {
        if (isReturn)
        {
            foreach (GameObject item in lis_Obj)
            {
                if (item != null)
                {
                    StartCoroutine(ChangColor1(item, color));
                }
            }
        }else
        {
            foreach (GameObject item in lis_Obj)
            {
                if (item != null)
                {
                    StartCoroutine(ChangColorNoReturn(item, color));
                }
            }
        }
    }

    /// <summary>
    /// Single-object form of the list overload above; it has no null check.
    /// </summary>
    public void ChangColor(GameObject obj, Color color, bool isReturn = true)
    {
        if (isReturn)
        {
            StartCoroutine(ChangColor1(obj, color));
        }
        else
        {
            StartCoroutine(ChangColorNoReturn(obj, color));
        }
    }

    /// <summary>
    /// Odd typePlay values use row lines and even values use column lines. Pairs 1-2, 3-4, 5-6 and
    /// 7-8 select modes 1 to 4. Example: 6 runs mode 3 on columns. Any other value moves nothing
    /// but still schedules CheckMap.
    /// </summary>
    public void TypePlay(List<GameObject> lis_ObjEat, int typePlay)
    {
        switch (typePlay)
        {
            case (1):
                typePlayRow(lis_PikachuRow, lis_ObjEat, 1, false, this.posMiddleRow);
                break;
            case (2):
                typePlayRow(lis_PikachuColum, lis_ObjEat, 1, true, this.posMiddleColum);
                break;
            case (3):
                typePlayRow(lis_PikachuRow, lis_ObjEat, 2, false, posMiddleRow);
                break;
            case (4):
                typePlayRow(lis_PikachuColum, lis_ObjEat, 2, true, posMiddleColum);
                break;
            case (5):
                typePlayRow(lis_PikachuRow, lis_ObjEat, 3, false, posMiddleRow);           
                break;
            case (6):
                typePlayRow(lis_PikachuColum, lis_ObjEat, 3, true, posMiddleColum);
                break;
            case (7):
                typePlayRow(lis_PikachuRow, lis_ObjEat, 4, false, posMiddleRow);
                break;
            case (8):
                typePlayRow(lis_PikachuColum, lis_ObjEat, 4, true, posMiddleColum);
                break;
        }
        // The re-check is scheduled 0.1 s past timeWaitPikachuOff, after every shift above has
        // been started.
        StartCoroutine(CheckMap(SpecialParameters.timeWaitPikachuOff + 0.1f));
    }

    /// <summary>
    /// Waits through CoroutineUtil.WaitForRealSeconds, fills missing placeholders, then has
    /// GameController check the tile parent.
    /// </summary>
    IEnumerator CheckMap(float timeDelay)
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timeDelay));
        fixPos();
        GameController.instan.CheckMapCurrent(GameController.instan.parentPikachu, false);
    }



    /// <summary>
    /// Handles two eaten objects on one line. Mode 1 slides the lower-index side up toward the gap
    /// and mode 2 slides the higher side down; modes 3 and 4 decide by the middle. Move targets are
    /// read from neighbours' localPosition at call time, before anything is removed.
    /// </summary>
    void TypePlayRow2Obj(List<GameObject> lis_Obj, List<GameObject> lis_ObjEat, int type, bool isColum, float middle)
    {
        // IndexOf gives -1 for an absent object, so both eaten objects must be in this line.
        int index1 = lis_Obj.IndexOf(lis_ObjEat[0]);
        int index2 = lis_Obj.IndexOf(lis_ObjEat[1]);

        int indexMin = (index1 < index2) ? index1 : index2;
        int indexMax = (index1 < index2) ? index2 : index1;


        // Xem coi có ở giữa
        if (type == 3)
        {
            // Mode 3: both right of middle becomes mode 2, and both at or left of it becomes mode
            // 1. When they straddle it, each outer side shifts one slot inward and type stays 3,
            // so the mode 1 and 2 blocks below are skipped.
            if (!isColum)
            {
                if (lis_Obj[indexMin].transform.localPosition.x > middle)
                {
                    type = 2;
                }
                else if (lis_Obj[indexMax].transform.localPosition.x <= middle)
                {
                    type = 1;
                }
                else
                {
                    print("moi con 1 phia ");
                    for (int i = 0; i < indexMin; i++)
                    {
                        UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                    }
                    for (int i = lis_Obj.Count - 1; i > indexMax; i--)
                    {
                        UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                    }
                }
            }
            else
            {
                if (lis_Obj[indexMin].transform.localPosition.y > middle)
                {
                    type = 2;
                }
                else if (lis_Obj[indexMax].transform.localPosition.y <= middle)
                {
                    type = 1;
                }
                else
                {
                    print("moi con 1 phia ");
                    for (int i = 0; i < indexMin; i++)
                    {
                        UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                    }
                    for (int i = lis_Obj.Count - 1; i > indexMax; i--)
                    {
                        UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                    }
                }
            }
        }
        else if (type == 4)
        {
            // Mode 4 moves only tiles on the same side of middle as the gap they close, and type
            // stays 4, so the mode 1 and 2 blocks below don't run.
            if (!isColum)
            {
                if (lis_Obj[indexMin].transform.localPosition.x > middle)
                {
                    // Both right of middle: entries from indexMin up to indexMax step one slot up,
                    // then right-side entries before indexMin step two.
                    for (int i = indexMin; i < indexMax; i++)
                    {
                        UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                    }

                    for (int i = 0; i < indexMin; i++)
                    {
                        if (lis_Obj[i].transform.localPosition.x > middle)
                        {
                            UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 2].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                        }
                    }
                }
                else if (lis_Obj[indexMax].transform.localPosition.x <= middle)
                {
                    // Both at or left of middle: the mirror case, stepping entries one slot down,
                    // then left-side entries above indexMax two.
                    for (int i = indexMax; i > indexMin; i--)
                    {
                        UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                    }
                    for (int i = lis_Obj.Count - 1; i > indexMax; i--)
                    {
                        if (lis_Obj[i].transform.localPosition.x <= middle)
                        {
                            UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 2].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                        }
                    }
                }
                else
                {
                    print("moi con 1 phia ");
                    // Straddling: right-side entries below indexMax step one slot up, and
                    // left-side entries above indexMin step one down.
                    for (int i = 0; i < indexMax; i++)
                    {
                        if (lis_Obj[i].transform.localPosition.x > middle)
                        {
                            UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                        }
                    }
                    for (int i = lis_Obj.Count - 1; i > indexMin; i--)
                    {
                        if (lis_Obj[i].transform.localPosition.x <= middle)
                        {
                            UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                        }
                    }
                }
            }
            else
            {
                // Same as the row branch, with y in place of x.
                if (lis_Obj[indexMin].transform.localPosition.y > middle)
                {
                    for (int i = indexMin; i < indexMax; i++)
                    {
                        UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                    }
                    for (int i = 0; i < indexMin; i++)
                    {
                        if (lis_Obj[i].transform.localPosition.y > middle)
                        {
                            UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 2].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                        }
                    }
                }
                else if (lis_Obj[indexMax].transform.localPosition.y <= middle)
                {
                    for (int i = indexMax; i > indexMin; i--)
                    {
                        UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                    }
                    for (int i = lis_Obj.Count - 1; i > indexMax; i--)
                    {
                        if (lis_Obj[i].transform.localPosition.y <= middle)
                        {
                            UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 2].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                        }
                    }
                }
                else
                {
                    print("moi con 1 phia ");
                    for (int i = 0; i < indexMax; i++)
                    {
                        if (lis_Obj[i].transform.localPosition.y > middle)
                        {
                            UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                        }
                    }
                    for (int i = lis_Obj.Count - 1; i > indexMin; i--)
                    {
                        if (lis_Obj[i].transform.localPosition.y <= middle)
                        {
                            UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
                        }
                    }
                }
            }
        }


        // Mode 1 example, eaten at 1 and 3 in a line of 6: entry 1 targets slot 2 and entry 2
        // targets slot 3, then entry 0 jumps two to slot 2, so the lower survivors pack against
        // slot 3.
        if (type == 1)
        {
            for (int i = indexMin; i < indexMax; i++)
            {
                UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
            }
            for (int i = 0; i < indexMin; i++)
            {
                UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i + 2].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
            }
        }
        else if (type == 2)
        {
            // Mode 2 mirrors this: from indexMax down, each entry moves one slot lower, and
            // entries above indexMax jump two.
            for (int i = indexMax; i > indexMin; i--)
            {
                UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 1].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
            }
            for (int i = lis_Obj.Count - 1; i > indexMax; i--)
            {
                UICommon.instan.MoveToPos(lis_Obj[i], lis_Obj[i - 2].transform.localPosition, SpecialParameters.speedMoveWhenEatPikachu);
            }
        }
        // Kill Cube

        lis_Obj[indexMax].transform.SetParent(null);
        // Unparenting comes before RemoveAt, while both indices still point at the eaten objects.
        lis_Obj[indexMin].transform.SetParent(null);

        // Removing indexMin first shifts later entries down by one, hence indexMax - 1. Example:
        // indices 1 and 3 remove entry 1, then the former entry 3 now at 2.
        lis_Obj.RemoveAt(indexMin);
        lis_Obj.RemoveAt(indexMax - 1);
    }

    /// <summary>
    /// Adds a "0" placeholder at each stored cell position that holds neither a tile nor a
    /// placeholder, found through CreatMap.instan.FindObjByPos.
    /// </summary>
    void fixPos()
    {
        int i = 0;     
        foreach (Vector3 item in lis_PosPikachu)
        {
            if (CreatMap.instan.FindObjByPos(obj_ParentPikachu, item) == null
                && CreatMap.instan.FindObjByPos(obj_ParentPikachuOff, item) == null)
            {
                GameObject objOff = new GameObject("0");
                objOff.transform.SetParent(obj_ParentPikachuOff.transform);
                objOff.transform.localPosition = item;
                i++;
                // Stops after the second placeholder, so each call adds at most two.
                if (i == 2) break;
            }
        }
    }

    /// <summary>
    /// With two or more eaten objects, a pair on one line goes to TypePlayRow2Obj using only the
    /// first two. A pair shares a row when y is within epsilon, or a column when x is. Otherwise
    /// each object is shifted and removed within its own line. Fewer than two objects change
    /// nothing.
    /// </summary>
    void typePlayRow(List<PikachuLine> lis_PikachuRowColum, List<GameObject> lis_ObjEat, int type, bool isColum, float middle)
    {
        if (lis_ObjEat.Count >= 2)
        {
            if ((isColum && Mathf.Abs(lis_ObjEat[0].transform.localPosition.x - lis_ObjEat[1].transform.localPosition.x)
                <= SpecialParameters.epsilon) ||
                (!isColum && Mathf.Abs(lis_ObjEat[0].transform.localPosition.y - lis_ObjEat[1].transform.localPosition.y)
                <= SpecialParameters.epsilon))
            {
                // Finds the line that holds the first object; if no line holds it, nothing moves.
                int rowColum = 0;
                for (; rowColum < lis_PikachuRowColum.Count; rowColum++)
                    if (lis_PikachuRowColum[rowColum].lis_PikachuLine.Contains(lis_ObjEat[0]))
                    {
                        break;
                    }
                if (rowColum < lis_PikachuRowColum.Count)
                {
                    TypePlayRow2Obj(lis_PikachuRowColum[rowColum].lis_PikachuLine, lis_ObjEat, type, isColum, middle);
                }
            }
            else
            {
                foreach (GameObject item in lis_ObjEat)
                {
                    // Each object's line is found afresh, since an earlier removal may have
                    // changed the lists.
                    int rowColum = 0;
                    for (; rowColum < lis_PikachuRowColum.Count; rowColum++)
                        if (lis_PikachuRowColum[rowColum].lis_PikachuLine.Contains(item))
                            break;

                    if (rowColum < lis_PikachuRowColum.Count)
                    {
                        // Position within its line; a lower index means further left or lower
                        // down.
                        int index = lis_PikachuRowColum[rowColum].lis_PikachuLine.IndexOf(item);

                        // Check Type Play

                        int typePlayNew = type;

                        // Mode 3 per object: right of middle, or above it for columns, uses mode
                        // 2; otherwise it uses mode 1.
                        if (typePlayNew == 3)
                        {
                            if (!isColum)
                            {
                                if (item.transform.localPosition.x > middle)
                                {
                                    typePlayNew = 2;
                                }
                                else
                                {
                                    typePlayNew = 1;
                                }
                            }
                            else
                            {
                                if (item.transform.localPosition.y > middle)
                                {
                                    typePlayNew = 2;
                                }
                                else
                                {
                                    typePlayNew = 1;
                                }
                            }

                        }
                        else if (typePlayNew == 4)
                        {
                            // Mode 4 per object: only entries lying between the object and the
                            // middle step one slot toward it, and typePlayNew stays 4, so modes 1
                            // and 2 below are skipped.
                            if (!isColum)
                            {
                                if (item.transform.localPosition.x > middle)
                                {
                                    for (int i = 0; i < index; i++)
                                    {
                                        if (lis_PikachuRowColum[rowColum].lis_PikachuLine[i].transform.localPosition.x > middle)
                                        {
                                            UICommon.instan.MoveToPos(lis_PikachuRowColum[rowColum].lis_PikachuLine[i],
                                                lis_PikachuRowColum[rowColum].lis_PikachuLine[i + 1].transform.localPosition,
                                                SpecialParameters.speedMoveWhenEatPikachu);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = lis_PikachuRowColum[rowColum].lis_PikachuLine.Count - 1; i > index; i--)
                                    {
                                        if (lis_PikachuRowColum[rowColum].lis_PikachuLine[i].transform.localPosition.x <= middle)
                                        {
                                            UICommon.instan.MoveToPos(lis_PikachuRowColum[rowColum].lis_PikachuLine[i],
                                                lis_PikachuRowColum[rowColum].lis_PikachuLine[i - 1].transform.localPosition,
                                                SpecialParameters.speedMoveWhenEatPikachu);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (item.transform.localPosition.y > middle)
                                {
                                    for (int i = 0; i < index; i++)
                                    {
                                        if (lis_PikachuRowColum[rowColum].lis_PikachuLine[i].transform.localPosition.y > middle)
                                        {
                                            UICommon.instan.MoveToPos(lis_PikachuRowColum[rowColum].lis_PikachuLine[i],
                                                lis_PikachuRowColum[rowColum].lis_PikachuLine[i + 1].transform.localPosition,
                                                SpecialParameters.speedMoveWhenEatPikachu);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = lis_PikachuRowColum[rowColum].lis_PikachuLine.Count - 1; i > index; i--)
                                    {
                                        if (lis_PikachuRowColum[rowColum].lis_PikachuLine[i].transform.localPosition.y <= middle)
                                        {
                                            UICommon.instan.MoveToPos(lis_PikachuRowColum[rowColum].lis_PikachuLine[i],
                                                lis_PikachuRowColum[rowColum].lis_PikachuLine[i - 1].transform.localPosition,
                                                SpecialParameters.speedMoveWhenEatPikachu);
                                        }
                                    }
                                }
                            }
                        }

                        // Mode 1 moves every lower-index entry up one slot; mode 2 moves every
                        // higher-index entry down one.
                        if (typePlayNew == 1)
                        {
                            for (int i = 0; i < index; i++)
                            {
                                UICommon.instan.MoveToPos(lis_PikachuRowColum[rowColum].lis_PikachuLine[i],
                                    lis_PikachuRowColum[rowColum].lis_PikachuLine[i + 1].transform.localPosition,
                                    SpecialParameters.speedMoveWhenEatPikachu);
                            }

                        }
                        else if (typePlayNew == 2)
                        {
                            for (int i = lis_PikachuRowColum[rowColum].lis_PikachuLine.Count - 1; i > index; i--)
                            {
                                UICommon.instan.MoveToPos(lis_PikachuRowColum[rowColum].lis_PikachuLine[i],
                                    lis_PikachuRowColum[rowColum].lis_PikachuLine[i - 1].transform.localPosition,
                                    SpecialParameters.speedMoveWhenEatPikachu);
                            }
                        }
                        // Kill Cube

                        lis_PikachuRowColum[rowColum].lis_PikachuLine[index].transform.SetParent(null);
                        // Only this line loses the entry; the object stays in the crossing line of
                        // the other list.
                        lis_PikachuRowColum[rowColum].lis_PikachuLine.RemoveAt(index);

                        
                    }
                }
            }
                  

        }
    }

    /// <summary>
    /// Colours a SpriteRenderer if present, otherwise a TextMesh, otherwise only logs; the single
    /// yield just makes it a coroutine.
    /// </summary>
    IEnumerator ChangColorNoReturn(GameObject obj, Color color)
    {
        SpriteRenderer spriteRenObj = obj.GetComponent<SpriteRenderer>();
        if (spriteRenObj != null)
        {
            spriteRenObj.color = color;
        }
        else
        {
            TextMesh textMesh = obj.GetComponent<TextMesh>();
            if (textMesh != null)
            {
                textMesh.color = color;
            }
            else
            {
                print("Obj " + obj + " KHONG CO TEXTMEST HOAC SPRITERENDERER ");
            }
        }

        yield return null;
    }

    /// <summary>
    /// Like ChangColorNoReturn, but after SpecialParameters.timeReturn seconds of scaled time it
    /// resets the colour to col_While. An object with neither component is only logged.
    /// </summary>
    IEnumerator ChangColor1(GameObject obj, Color color)
    {
        SpriteRenderer spriteRenObj = obj.GetComponent<SpriteRenderer>();
        if (spriteRenObj != null)
        {
            spriteRenObj.color = color;

            yield return new WaitForSeconds(SpecialParameters.timeReturn);

            spriteRenObj.color = SpecialParameters.col_While;
        }else
        {
            TextMesh textMesh = obj.GetComponent<TextMesh>();
            if (textMesh != null)
            {
                textMesh.color = color;

                yield return new WaitForSeconds(SpecialParameters.timeReturn);

                textMesh.color = SpecialParameters.col_While;
            }
            else
            {
                print("Obj "+obj + " KHONG CO TEXTMEST HOAC SPRITERENDERER ");
            }
        }

    }

    /// <summary>
    /// lis_Point needs at least one entry, because the log reads lis_Point[0]. A null parent is
    /// replaced by the object named WaveParent.
    /// </summary>
    IEnumerator DisPlayWay1(List<Vector3> lis_Point, GameObject obj_ParentWay, float timeDisplay)
    {
        print("DUong di obj_ParentWay: " + obj_ParentWay + " Lispoint: " + lis_Point[0]);
        if(obj_ParentWay == null)
        {
            obj_ParentWay = GameObject.Find("WaveParent");
        }

        List<GameObject> lis_ObjWayTrue = new List<GameObject>();
        lis_ObjWayTrue.Clear();

        // One wave per segment: n points use n - 1 waves taken in turn from the shared cursor,
        // wrapping at the child count. Example: with 4 children and cursor 3, three points use
        // children 3 and 0 and leave the cursor at 1.
        for (int i = 0; i < lis_Point.Count - 1; i++)
        {
            GameObject obj_WayChild = obj_ParentWay.transform.GetChild(childWaveIndex).gameObject;

            obj_WayChild.transform.localPosition = lis_Point[i];
            // Turns the wave to face the next point.
            float angle = Angle(lis_Point[i], lis_Point[i + 1]);
            obj_WayChild.transform.rotation = Quaternion.Euler(0, 0, angle);

            for (int j = 0; j < obj_WayChild.transform.childCount; j++)
            {
                // Shows the wave by enabling every child sprite; the wave object itself is never
                // activated or deactivated here.
                obj_WayChild.transform.GetChild(j).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }

            lis_ObjWayTrue.Add(obj_WayChild);

            childWaveIndex++;
            if(childWaveIndex >= obj_ParentWay.transform.childCount)
            {
                childWaveIndex = 0;
            }
        }

        // Waits timeDisplay through CoroutineUtil.WaitForRealSeconds, then hides only the waves
        // this run lit.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timeDisplay));

        foreach (GameObject obj in lis_ObjWayTrue)
        {
            if (obj != null)
            {
                for (int i = 0; i < obj.transform.childCount; i++)
                {
                    obj.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }

        lis_ObjWayTrue.Clear();
    }

    /// <summary>
    /// Returns only axis angles. An x difference within epsilon counts as vertical: 90 if pos2 is
    /// higher, else -90. Otherwise it gives 0 if pos2 is further right, else 180. Example: (0,0) to
    /// (0,2) gives 90.
    /// </summary>
    float Angle(Vector3 pos1, Vector3 pos2)
    {
        if(Mathf.Abs(pos1.x - pos2.x)< SpecialParameters.epsilon)
        {
            return (pos2.y > pos1.y) ? 90 : -90;
        }else
        {
            return (pos2.x > pos1.x) ? 0 : 180;
        }
    }
}
