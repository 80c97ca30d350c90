using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's core. Makes the board for the current mode, offers one piece at a time, puts a
/// dropped piece on the board, merges three or more equal tiles into the next number, and runs the
/// bombs, the trash, the destroy mode and the end of the game.
/// </summary>
public class Make7_Game : BaseView
{
    public static Make7_Game Instance;

    /// <summary>
    /// A merge needs at least this many equal tiles joined together.
    /// </summary>
    private const int MIN_GROUP = 3;
    private const int BOMB_VALUE = 8;

    /// <summary>
    /// Board shapes row by row, '-' for a slot that is not on the board. Even rows sit half a slot
    /// to the left, as Make7_Matrix.FindRound reads them.
    /// </summary>
    private static readonly string[] CLASSIC_BOARD = { "-000-", "0000-", "00000", "0000-", "-000-" };
    private static readonly string[] BIGGER_BOARD = { "--0000-", "-00000-", "-000000", "0000000", "-000000", "-00000-", "--0000-" };

    /// <summary>
    /// One colour for each tile value, 0 to 8.
    /// </summary>
    [SerializeField] private Color[] _colors;
    [SerializeField] private Make7_GroupCell _baseGroupCell;
    [SerializeField] private Make7_CellPlace _cellPlace;
    [SerializeField] private Transform _trashTransform;
    [SerializeField] private Make7_Bomb _baseBomb;
    [SerializeField] private Make7_DestroyCell _baseDestroyCell;
    [SerializeField] private Button _optionButton;
    [SerializeField] private Button _trashButton;
    [SerializeField] private Button _destroyButton;
    [SerializeField] private ValueBox _scoreBox;
    [SerializeField] private ValueBox _bestScoreBox;
    [SerializeField] private int _trashPrice = 5;
    [SerializeField] private int _destroyPrice = 10;

    private Make7_GroupCell _groupCell;
    private List<Make7_NextValueEffect> _nextValueEffects = new List<Make7_NextValueEffect>();
    private List<Make7_Bomb> _bombs = new List<Make7_Bomb>();
    private List<Make7_DestroyCell> _destroyCells = new List<Make7_DestroyCell>();
    private int _numberPlaced;
    private bool _isEndGame;

    public Make7_Matrix Matrix { get; private set; }
    public int WidthCell { get; private set; }
    public int HeightCell { get; private set; }
    public bool OpenDestroyCell { get; private set; }

    private Make7_GameMode Mode
    {
        get { return Make7_GameManager.Instance.CurrentMode; }
    }

    /// <summary>
    /// The matrix is made here, before Make7_GroupView's Start reads it to set up the slots.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        string[] rows = Mode.Id == Make7_GameMode.Make7_GameModeId.Classic ? CLASSIC_BOARD : BIGGER_BOARD;
        HeightCell = rows.Length;
        WidthCell = rows[0].Length;
        int[,] datas = new int[HeightCell, WidthCell];
        for (int y = 0; y < HeightCell; y++)
        {
            for (int x = 0; x < WidthCell; x++)
            {
                datas[y, x] = rows[y][x] == '-' ? -1 : 0;
            }
        }
        Matrix = new Make7_Matrix();
        Matrix.Init(datas, WidthCell, HeightCell);
    }

    protected override void OnInit()
    {
        base.OnInit();
        UpdateScore();
        GameSound.Play(Make7_GameSound.GameSoundId.BACKGROUND, 0f, true);
        StartCoroutine(ThreadStartGame());
    }

    /// <summary>
    /// Waits one frame, so every slot has its point before the first piece comes.
    /// </summary>
    private IEnumerator ThreadStartGame()
    {
        yield return null;

        if (Make7_GameManager.Instance.IsTutorial)
        {
            StartTutorial();
        }
        NewGroupCell();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _optionButton.onClick.AddListener(OnClickOptionButtonHandler);
        _trashButton.onClick.AddListener(OnClickTrashButtonHandler);
        _destroyButton.onClick.AddListener(OnClickDestroyButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _optionButton.onClick.RemoveListener(OnClickOptionButtonHandler);
        _trashButton.onClick.RemoveListener(OnClickTrashButtonHandler);
        _destroyButton.onClick.RemoveListener(OnClickDestroyButtonHandler);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameSound.Stop(Make7_GameSound.GameSoundId.BACKGROUND);
    }

    private void Update()
    {
        if (BackKey.IsPressBackKey() && !PopupManager.Instance.HasActivePopup)
        {
            PopupManager.Instance.ShowPopup(Make7_PopupName.EXIT_POPUP);
        }
    }

    public Color GetColor(int value)
    {
        return _colors[value];
    }

    /// <summary>
    /// The tutorial board holds two 1-tiles side by side, and its first piece is one more 1 that
    /// may only go where it makes a group of three.
    /// </summary>
    private void StartTutorial()
    {
        Make7_Matrix.PointMatrix point = new Make7_Matrix.PointMatrix(WidthCell / 2, HeightCell / 2);
        AddTile(point, 1);
        AddTile(new Make7_Matrix.PointMatrix(point.x + 1, point.y), 1);

        List<Make7_Matrix.PointMatrix> allowPoints = new List<Make7_Matrix.PointMatrix>();
        foreach (Make7_Matrix.PointMatrix p in Matrix.FindAllEmpty())
        {
            Matrix.AddValue(p, 1);
            if (FindMergeGroup(p) != null) allowPoints.Add(p);
            Matrix.RemoveValue(p);
        }
        Make7_GroupView.Instance.SetAllowPlaces(allowPoints.ToArray());
    }

    private void EndTutorial()
    {
        Make7_GroupView.Instance.RemoveAllowPlace();
        Make7_Model.Instance.SetShowTutorial();
        Make7_GameManager.Instance.DisableTutorial();
    }

    /// <summary>
    /// Offers one or two tiles of 1 to 3 at the tray; the game ends when the board has no room
    /// for them.
    /// </summary>
    private void NewGroupCell()
    {
        int[] values = new int[Make7_GameManager.Instance.IsTutorial ? 1 : Random.Range(1, 3)];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = Make7_GameManager.Instance.IsTutorial ? 1 : Random.Range(1, 4);
        }

        _groupCell = Instantiate(_baseGroupCell);
        _groupCell.transform.SetParent(_cellPlace.transform.parent);
        _groupCell.transform.localScale = Vector3.one;
        _groupCell.transform.position = _cellPlace.transform.position;
        _groupCell.Init(values);
        _groupCell.BeginDragHandler = OnBeginDragGroupCell;
        _groupCell.DragHandler = OnDragGroupCell;
        _groupCell.EndDragHandler = OnEndDragGroupCell;
        _cellPlace.Show();
        Make7_EffectManager.Instance.ShowNewCellEffect(_cellPlace.transform.position);
        GameSound.Play(Make7_GameSound.GameSoundId.NEW_CELL);

        if (Matrix.GetNumberPointEmptyNear() < values.Length)
        {
            EndGame();
        }
    }

    private void OnBeginDragGroupCell(Make7_GroupCell groupCell)
    {
        if (_isEndGame) return;
        _cellPlace.Hide();
    }

    private void OnDragGroupCell(Make7_GroupCell groupCell)
    {
        if (_isEndGame) return;
        ClearNextValueEffects();
        List<Make7_Place> places = FindAllowPlaces(groupCell);
        if (places.Count > 0)
        {
            Make7_GroupView.Instance.SelectPlace(places, groupCell.GetColors());
            ShowNextValueEffects(groupCell, places);
        }
        else
        {
            Make7_GroupView.Instance.UnselectPlace();
        }
    }

    private void OnEndDragGroupCell(Make7_GroupCell groupCell)
    {
        ClearNextValueEffects();
        Make7_GroupView.Instance.UnselectPlace();
        List<Make7_Place> places = _isEndGame ? new List<Make7_Place>() : FindAllowPlaces(groupCell);
        if (places.Count == 0)
        {
            groupCell.Drop(_cellPlace.transform.position);
            _cellPlace.Show();
            return;
        }
        PlaceGroupCell(groupCell, places);
    }

    /// <summary>
    /// The slots under every tile of the piece, or none; in the tutorial only the allowed slots.
    /// </summary>
    private List<Make7_Place> FindAllowPlaces(Make7_GroupCell groupCell)
    {
        List<Make7_Place> places = Make7_GroupView.Instance.FindPlaces(groupCell.GetCells());
        if (Make7_GameManager.Instance.IsTutorial && !Make7_GroupView.Instance.CheckAllowPlace(places))
        {
            places.Clear();
        }
        return places;
    }

    /// <summary>
    /// Puts the piece's values on the board for a moment to see which slots would merge.
    /// </summary>
    private void ShowNextValueEffects(Make7_GroupCell groupCell, List<Make7_Place> places)
    {
        List<Make7_Cell> cells = groupCell.GetCells();
        List<Make7_Matrix.PointMatrix> merged = new List<Make7_Matrix.PointMatrix>();
        for (int i = 0; i < places.Count; i++)
        {
            Matrix.AddValue(places[i].PointData, cells[i].Value);
        }
        for (int i = 0; i < places.Count; i++)
        {
            Make7_Matrix.PointMatrix point = places[i].PointData;
            if (merged.Exists(p => Make7_Matrix.PointMatrix.Equals(p, point))) continue;
            List<Make7_Matrix.PointMatrix> group = FindMergeGroup(point);
            if (group != null)
            {
                merged.AddRange(group);
                _nextValueEffects.Add(Make7_EffectManager.Instance.ShowNextValueEffect(places[i], cells[i].Value + 1));
            }
        }
        for (int i = 0; i < places.Count; i++)
        {
            Matrix.RemoveValue(places[i].PointData);
        }
    }

    private void ClearNextValueEffects()
    {
        foreach (Make7_NextValueEffect effect in _nextValueEffects)
        {
            effect.Dispose();
        }
        _nextValueEffects.Clear();
    }

    private void PlaceGroupCell(Make7_GroupCell groupCell, List<Make7_Place> places)
    {
        List<Make7_Cell> cells = groupCell.GetCells();
        List<Make7_Matrix.PointMatrix> points = new List<Make7_Matrix.PointMatrix>();
        for (int i = 0; i < places.Count; i++)
        {
            Matrix.AddValue(places[i].PointData, cells[i].Value);
            points.Add(places[i].PointData);
        }
        groupCell.AddPlace(places);
        groupCell.Dispose();
        for (int i = 0; i < places.Count; i++)
        {
            Make7_GroupView.Instance.AddCell(cells[i], places[i]);
        }
        _groupCell = null;
        GameSound.Play(Make7_GameSound.GameSoundId.ADD_CELL);

        if (Make7_GameManager.Instance.IsTutorial)
        {
            EndTutorial();
        }

        int combo = 0;
        foreach (Make7_Matrix.PointMatrix point in points)
        {
            ResolvePoint(point, ref combo);
        }

        _numberPlaced++;
        if (Mode.Id == Make7_GameMode.Make7_GameModeId.Bomb)
        {
            UpdateBombs();
        }
        UpdateScore();

        if (!_isEndGame)
        {
            NewGroupCell();
        }
    }

    /// <summary>
    /// Merges at the point as long as it makes a group, then lets three or more 7s explode.
    /// </summary>
    private void ResolvePoint(Make7_Matrix.PointMatrix point, ref int combo)
    {
        List<Make7_Matrix.PointMatrix> group;
        while ((group = FindMergeGroup(point)) != null)
        {
            combo++;
            Merge(point, group);
            if (combo > 1)
            {
                Make7_EffectManager.Instance.ShowComboEffect(combo);
                GameSound.Play(Make7_GameSound.GameSoundId.COMBO);
            }
        }

        if (Matrix.GetValue(point) == Make7_Matrix.MAX_VALUE)
        {
            group = Matrix.FindGroup(point);
            if (group.Count >= MIN_GROUP)
            {
                Explode(group);
            }
        }
    }

    /// <summary>
    /// The group of equal tiles at the point when it can merge: at least three tiles of 1 to 6.
    /// Empty slots, 7s and bombs give null.
    /// </summary>
    private List<Make7_Matrix.PointMatrix> FindMergeGroup(Make7_Matrix.PointMatrix point)
    {
        int value = Matrix.GetValue(point);
        if (value < 1 || value >= Make7_Matrix.MAX_VALUE) return null;
        List<Make7_Matrix.PointMatrix> group = Matrix.FindGroup(point);
        return group.Count >= MIN_GROUP ? group : null;
    }

    /// <summary>
    /// The group's first point is the target; the other tiles fly to it and go, and the target
    /// takes the next value.
    /// </summary>
    private void Merge(Make7_Matrix.PointMatrix target, List<Make7_Matrix.PointMatrix> group)
    {
        int value = Matrix.GetValue(target);
        Color color = GetColor(value);
        Vector3 targetPosition = Make7_GroupView.Instance.FindPlaceByPoint(target).transform.position;
        Make7_EffectManager.Instance.ShowCellEffect(color, targetPosition, targetPosition, 0f, true);
        for (int i = 1; i < group.Count; i++)
        {
            Vector3 position = Make7_GroupView.Instance.FindPlaceByPoint(group[i]).transform.position;
            Make7_EffectManager.Instance.ShowCellEffect(color, position, targetPosition, 0f);
            RemoveTile(group[i]);
        }

        Matrix.AddValue(target, value + 1);
        Make7_Cell cell = FindCell(target);
        cell.UpdateValue(value + 1);
        GameSound.Play(Make7_GameSound.GameSoundId.GROUP_CELL);
        if (value + 1 == Make7_Matrix.MAX_VALUE)
        {
            Make7_EffectManager.Instance.ShowMaxEffect(cell);
        }

        // A merge beside a bomb defuses it.
        foreach (Make7_Bomb bomb in new List<Make7_Bomb>(_bombs))
        {
            if (IsNear(group, bomb.PointData))
            {
                RemoveTile(bomb.PointData);
            }
        }
    }

    /// <summary>
    /// The 7s and every tile next to them go.
    /// </summary>
    private void Explode(List<Make7_Matrix.PointMatrix> group)
    {
        List<Make7_Matrix.PointMatrix> points = new List<Make7_Matrix.PointMatrix>(group);
        foreach (Make7_Matrix.PointMatrix point in group)
        {
            foreach (Make7_Matrix.PointMatrix p in Matrix.FindRound(point))
            {
                if (Matrix.ValidCell(p) && !Matrix.EmptyCell(p) && !points.Exists(q => Make7_Matrix.PointMatrix.Equals(q, p)))
                {
                    points.Add(p);
                }
            }
        }

        foreach (Make7_Matrix.PointMatrix point in points)
        {
            Make7_GroupView.Instance.FindPlaceByPoint(point).Boom();
            RemoveTile(point);
        }
        GameSound.Play(Make7_GameSound.GameSoundId.BOOM);
    }

    private bool IsNear(List<Make7_Matrix.PointMatrix> points, Make7_Matrix.PointMatrix point)
    {
        foreach (Make7_Matrix.PointMatrix p in points)
        {
            if (Matrix.FindRound(p).Exists(q => Make7_Matrix.PointMatrix.Equals(q, point))) return true;
        }
        return false;
    }

    private Make7_Cell FindCell(Make7_Matrix.PointMatrix point)
    {
        return Make7_GroupView.Instance.FindCellsByPoints(new List<Make7_Matrix.PointMatrix>() { point })[0];
    }

    private void AddTile(Make7_Matrix.PointMatrix point, int value)
    {
        Matrix.AddValue(point, value);
        Make7_GroupView.Instance.AddCell(Make7_GroupView.Instance.FindPlaceByPoint(point), value);
    }

    /// <summary>
    /// A removed tile scores its value, the same "+value" its score effect shows, and takes its
    /// bomb with it.
    /// </summary>
    private void RemoveTile(Make7_Matrix.PointMatrix point)
    {
        Mode.AddScore(Matrix.GetValue(point));
        Make7_GroupView.Instance.RemoveCellByPoint(point);
        Matrix.RemoveValue(point);

        Make7_Bomb bomb = _bombs.Find(b => Make7_Matrix.PointMatrix.Equals(b.PointData, point));
        if (bomb != null)
        {
            _bombs.Remove(bomb);
            bomb.Dispose();
        }
    }

    /// <summary>
    /// Every bomb steps down once a piece; one that runs out ends the game. Every few pieces a
    /// new bomb comes on a random empty slot.
    /// </summary>
    private void UpdateBombs()
    {
        bool timeOut = false;
        foreach (Make7_Bomb bomb in _bombs)
        {
            bomb.UpdateTime();
            if (bomb.Time <= 0) timeOut = true;
        }
        if (timeOut)
        {
            EndGame();
            return;
        }

        if (_numberPlaced % Make7_StaticData.COUNT_TIME_ADD_BOMB_MODE != 0) return;
        List<Make7_Matrix.PointMatrix> empties = Matrix.FindAllEmpty();
        if (empties.Count == 0) return;

        Make7_Matrix.PointMatrix point = empties[Random.Range(0, empties.Count)];
        AddTile(point, BOMB_VALUE);
        Make7_Bomb newBomb = Instantiate(_baseBomb);
        newBomb.transform.SetParent(Make7_GroupView.Instance.FindPlaceByPoint(point).transform);
        newBomb.transform.localPosition = Vector3.zero;
        newBomb.transform.localScale = Vector3.one;
        newBomb.UpdateData(point);
        _bombs.Add(newBomb);
    }

    private void UpdateScore()
    {
        _scoreBox.UpdateValue(Mode.Score);
        _bestScoreBox.UpdateValue(Mode.BestScore);
    }

    private void EndGame()
    {
        if (_isEndGame) return;
        _isEndGame = true;
        DisableDestroyCell();
        Mode.PostScore();
        PopupManager.Instance.ShowPopup(Make7_PopupName.ENDGAME_POPUP);
    }

    private void OnClickOptionButtonHandler()
    {
        PopupManager.Instance.ShowPopup(BasePopupName.OPTION_POPUP);
    }

    private void OnClickTrashButtonHandler()
    {
        if (_isEndGame || _groupCell == null || _groupCell.IsDrag) return;
        // When coins are short, Take raises OutOfCoin and the no-coin popup shows.
        if (CoinManager.Instance.Take(_trashPrice))
        {
            _groupCell.MoveToTrash(_trashTransform.position);
            _groupCell = null;
            GameSound.Play(Make7_GameSound.GameSoundId.TRASH);
            NewGroupCell();
        }
    }

    /// <summary>
    /// Turns the destroy mode on, with a destroy button on every tile, or off again.
    /// </summary>
    private void OnClickDestroyButtonHandler()
    {
        if (OpenDestroyCell)
        {
            DisableDestroyCell();
            return;
        }
        if (_isEndGame) return;

        OpenDestroyCell = true;
        foreach (Make7_Matrix.PointMatrix point in Matrix.FindAllNotEmpty())
        {
            Make7_DestroyCell destroyCell = Instantiate(_baseDestroyCell);
            destroyCell.UpdateData(Make7_GroupView.Instance.FindPlaceByPoint(point));
            _destroyCells.Add(destroyCell);
        }
    }

    public void DestroyCell(Make7_Place place)
    {
        if (CoinManager.Instance.Take(_destroyPrice))
        {
            RemoveTile(place.PointData);
            GameSound.Play(Make7_GameSound.GameSoundId.BOOM);
            UpdateScore();
        }
    }

    public void DisableDestroyCell()
    {
        foreach (Make7_DestroyCell destroyCell in _destroyCells)
        {
            destroyCell.Dispose();
        }
        _destroyCells.Clear();
        OpenDestroyCell = false;
    }
}
