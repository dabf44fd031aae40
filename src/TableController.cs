using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// The pool table of a match scene (root of PhysicsTest, Snooker and SideScene): its balls, the
/// cue and the AIs. It runs the balls with PoolPhysics, tells the game server (or the client's own
/// server in a game against the AI) what each shot did, starts the match and lets the AI play
/// its turns.
/// </summary>
public class TableController : MonoBehaviour
{
    /// <summary>Every ball by id; ball 0 is the cue ball.</summary>
    public List<PoolBall> AllBallsList = new List<PoolBall>();
    public List<PoolBall> NotInHoleBallsList = new List<PoolBall>();

    /// <summary>Snooker: the colours potted this turn, which go back to their spots.</summary>
    public List<PoolBall> TurnColorBallsInHoleList = new List<PoolBall>();

    public NewCueController CueController;

    /// <summary>True while the cue ball is being placed by hand.</summary>
    public bool IsMoveWhiteBall;

    public AI.EightBallAI eightBallAI;
    public AI.SnookerAI snookerAI;
    public AI.NineBallsAI _9ballAI;

    public readonly PoolPhysics Physics = new PoolPhysics();

    /// <summary>The six pockets as the player picks them (the 8 ball's called pocket), by hole id.</summary>
    public SelectBag[] selectBags;

    /// <summary>True while the shooter must still call the 8 ball's pocket (the time runs meanwhile).</summary>
    public bool WaitingForHole;

    /// <summary>The called pocket, -1 when none.</summary>
    public int SelectedHole = -1;

    /// <summary>True while the balls of a shot are moving.</summary>
    public bool ShotRunning;

    /// <summary>Whether this client tells the server about the running shot (it is the shooter's).</summary>
    bool reportShot;
    /// <summary>Whether the black has hit a cushion in the running shot.</summary>
    bool blackOffCushion;
    float stepClock;
    int seenTurn = -1;
    float aiStarted;
    bool bagsShown;
    long randNow;

    public static readonly Vector3 HeadSpot = new Vector3(-PoolPhysics.HalfLength / 2f, 0f, 0f);
    public static readonly Vector3 FootSpot = new Vector3(PoolPhysics.HalfLength / 2f, 0f, 0f);

    void Awake()
    {
        NewGameManager.Instance.m_kTableController = this;
        BuildBalls();
        if (CueController == null)
        {
            GameObject cue = new GameObject("CueController");
            cue.transform.SetParent(transform, false);
            CueController = cue.AddComponent<NewCueController>();
        }
        eightBallAI = new AI.EightBallAI();
        snookerAI = new AI.SnookerAI();
        _9ballAI = new AI.NineBallsAI();
        Physics.OnFirstHit = delegate (PoolBall ball)
        {
            NewGameManager.Instance.FirstHitBallID = ball.ID;
        };
        Physics.OnCushion = delegate (PoolBall ball)
        {
            if (NewGameManager.Instance.FirstHitBallID >= 0) NewGameManager.Instance.HitWallsCount++;
            if (ball.ID == 8) blackOffCushion = true;
        };
        Physics.OnPocket = BallInHole;
    }

    void Start()
    {
        GameType type = DataManager.Instance.GameType;
        bool offline = type == GameType.Offline8Ball || type == GameType.OfflineSnooker || type == GameType.OffLineSidePocket;
        if (offline)
        {
            // The computer is the opponent of an offline game.
            PlayerDataManager.Instance.netWorkRoledata = ClientServer.NewAIRole();
        }
        NewGameManager.Instance.NewMatch(offline || ClientServer.Instance.IsAI());
        // The lobby's screens, or the last match's (a rematch), make way for the match's.
        UIManager.Instance.DestroyAllUI();
        UIManager.Instance.CreateUI("GameSceneLeftTopUI", UIManager.Instance.LeftTop);
        UIManager.Instance.CreateUI("GameSceneRightTopUI", UIManager.Instance.RightTop);
        UIManager.Instance.CreateUI("GameSceneTopPlayerInfoUI", UIManager.Instance.Center);
        UIManager.Instance.CreateUI("CueForceUI", UIManager.Instance.LeftBottom);
        UIManager.Instance.CreateUI("AngleFinetune", UIManager.Instance.RightBottom);
        UIManager.Instance.CreateUI("GameSceneLetrodUI");
        UIManager.Instance.CreateUI("DragWhiteBallShowUI");
        if (IsSnooker)
        {
            UIManager.Instance.CreateUI("GiveUpBtnUI", UIManager.Instance.LeftBottom);
        }
        if (NewGameManager.Instance.PlayWithAI)
        {
            SnookerClientServer.Instance.countReqGiveShot = 0;
            if (IsSnooker) SnookerClientServer.Instance.NewGame();
            else if (IsSide) SideClientServer.Instance.NewGame();
            else ClientServer.Instance.NewGame();
        }
        Send(new ReqStartGame());
    }

    void OnDestroy()
    {
        NewGameManager game = NewGameManager.Current;
        if (game != null && game.m_kTableController == this) game.m_kTableController = null;
    }

    public bool IsSnooker
    {
        get { return DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.SingleOnlineSnooker; }
    }

    public bool IsSide
    {
        get { return DataManager.Instance.GameType == GameType.OffLineSidePocket || DataManager.Instance.GameType == GameType.SingleOnLineSidePocket; }
    }

    public PoolBall CueBall
    {
        get { return AllBallsList[0]; }
    }

    /// <summary>
    /// Whether the shooter may place the cue ball before the shot: in snooker when the server asks
    /// for it, otherwise after the other player's foul, but not at the break.
    /// </summary>
    public bool BallInHand
    {
        get
        {
            if (IsSnooker) return NewGameManager.Instance.canDragWhiteBallInSnooker;
            return !NewGameManager.Instance.IsObeyRules && !NewGameManager.Instance.IsFirstShot;
        }
    }

    /// <summary>The snooker D: behind the baulk line, within its semicircle.</summary>
    public static bool InD(Vector3 p)
    {
        const float baulk = -0.75f;
        if (p.x > baulk) return false;
        float dx = p.x - baulk;
        return dx * dx + p.z * p.z <= 0.29f * 0.29f;
    }

    /// <summary>
    /// The table as the player sees it: the camera looks straight down on the table's centre, in
    /// the screen's centre, its length along the screen's width (+x to the right, +z up); it
    /// takes three quarters of the screen, leaving the edges to the controls. Pixels a table unit.
    /// </summary>
    public static float PixelsPerUnit
    {
        get { return Mathf.Min(Screen.width * 0.75f / (2f * PoolPhysics.HalfLength), Screen.height * 0.75f / (2f * PoolPhysics.HalfWidth)); }
    }

    /// <summary>Where a point of the table lies on the screen, in pixels from its bottom left.</summary>
    public static Vector2 ToScreen(Vector3 p)
    {
        return new Vector2(Screen.width / 2f + p.x * PixelsPerUnit, Screen.height / 2f + p.z * PixelsPerUnit);
    }

    /// <summary>The point of the table's plane under a point of the screen.</summary>
    public static Vector3 ToTable(Vector2 screen)
    {
        return new Vector3((screen.x - Screen.width / 2f) / PixelsPerUnit, PoolPhysics.BallRadius, (screen.y - Screen.height / 2f) / PixelsPerUnit);
    }

    /// <summary>Whether a point of the screen lies on the table's cloth or cushions.</summary>
    public static bool OnTable(Vector2 screen)
    {
        Vector3 p = ToTable(screen);
        return Mathf.Abs(p.x) <= PoolPhysics.HalfLength + 0.05f && Mathf.Abs(p.z) <= PoolPhysics.HalfWidth + 0.05f;
    }

    void BuildBalls()
    {
        AllBallsList.Clear();
        float r = PoolPhysics.BallRadius;
        float y = r;
        float row = r * 1.7321f + 0.0002f;
        float gap = 2f * r + 0.0002f;
        AllBallsList.Add(new PoolBall(0, new Vector3(HeadSpot.x, y, 0f)));
        if (IsSnooker)
        {
            // Reds 1..15 in a triangle behind the pink; colours 16..21 (yellow, green, brown,
            // blue, pink, black) on their spots.
            Vector3[] spots =
            {
                new Vector3(-0.75f, y, -0.17f), new Vector3(-0.75f, y, 0.17f), new Vector3(-0.75f, y, 0f),
                new Vector3(0f, y, 0f), new Vector3(0.62f, y, 0f), new Vector3(1.03f, y, 0f),
            };
            int id = 1;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j <= i; j++)
                {
                    AllBallsList.Add(new PoolBall(id++, new Vector3(0.62f + gap + row * i, y, (j - i / 2f) * gap)));
                }
            }
            for (int i = 0; i < spots.Length; i++)
            {
                AllBallsList.Add(new PoolBall(16 + i, spots[i]));
            }
            CueBall.PutBack(new Vector3(-0.85f, y, 0.08f));
            CueBall.DefaultPosition = CueBall.PhysicsPosition;
        }
        else
        {
            int[][] rack = IsSide
                ? new int[][] { new int[] { 1 }, new int[] { 2, 3 }, new int[] { 4, 9, 5 }, new int[] { 6, 7 }, new int[] { 8 } }
                : new int[][] { new int[] { 1 }, new int[] { 9, 2 }, new int[] { 10, 8, 3 }, new int[] { 4, 14, 5, 11 }, new int[] { 12, 6, 15, 7, 13 } };
            PoolBall[] byId = new PoolBall[IsSide ? 10 : 16];
            for (int i = 0; i < rack.Length; i++)
            {
                for (int j = 0; j < rack[i].Length; j++)
                {
                    int id = rack[i][j];
                    byId[id] = new PoolBall(id, new Vector3(FootSpot.x + row * i, y, (j - (rack[i].Length - 1) / 2f) * gap));
                }
            }
            for (int id = 1; id < byId.Length; id++) AllBallsList.Add(byId[id]);
        }
        RefreshNotInHole();
    }

    public void RefreshNotInHole()
    {
        NotInHoleBallsList.Clear();
        for (int i = 0; i < AllBallsList.Count; i++)
        {
            if (!AllBallsList[i].ballIsOut) NotInHoleBallsList.Add(AllBallsList[i]);
        }
    }

    /// <summary>Sends a request to the match room, or to the client's own server in a game against the AI.</summary>
    public void Send(ReqProtocolBase req)
    {
        if (PlayerIORoomSessionManager.Instance != null) PlayerIORoomSessionManager.Instance.SendMsg(req);
        else req.SendMsg(null);
    }

    /// <summary>
    /// Strikes the cue ball: its speed along the aim, the spin of the pivot and the bend of the
    /// slope. The shooter's client (and the client running the AI) reports the shot's result.
    /// </summary>
    public void StartShot(Vector3 velocity, Vector2 spin, float masse, bool report)
    {
        NewGameManager.Instance.FirstHitBallID = -1;
        NewGameManager.Instance.HitWallsCount = 0;
        NewGameManager.Instance.AllIsSleeping = false;
        NewGameManager.Instance.NetWorkAllIsSleeping = false;
        NewGameManager.Instance.Shoted = true;
        NewGameManager.Instance.CanControlCue = false;
        NewGameManager.Instance.IsFirstShot = false;
        TurnColorBallsInHoleList.Clear();
        if (WhiteBallSigns != null) WhiteBallSigns.Show();
        reportShot = report;
        blackOffCushion = false;
        stepClock = 0f;
        ShotRunning = true;
        Physics.Strike(CueBall, velocity, spin, masse);
    }

    void BallInHole(PoolBall ball)
    {
        if (IsSnooker && ball.ID >= 16) TurnColorBallsInHoleList.Add(ball);
        RefreshNotInHole();
        if (reportShot) Send(new SyncInHole(ball.HoleID, ball.ID));
        // The player's own pots count for the match achievements.
        if (reportShot && DataManager.Instance.IsMyTurn && ball.ID != 0)
        {
            if (DataManager.Instance.CueForceValue >= AchievementManager.PowerForce) AchievementManager.Instance.PowerGame = true;
            if (ball.ID == 8 && blackOffCushion && !IsSnooker && !IsSide) AchievementManager.Instance.CushionBlack = true;
        }
    }

    void Update()
    {
        NewGameManager game = NewGameManager.Instance;
        if (ShotRunning)
        {
            stepClock += Time.deltaTime;
            while (stepClock >= PoolPhysics.StepTime && ShotRunning)
            {
                stepClock -= PoolPhysics.StepTime;
                Physics.Step(AllBallsList);
                if (PoolPhysics.AllAsleep(AllBallsList)) EndShot();
            }
            return;
        }
        if (game.GameOver && bagsShown)
        {
            // The game ended while a pocket was still to be called.
            ResetSelectBallBag();
        }
        if (game.TurnCount != seenTurn && game.GameStarted)
        {
            seenTurn = game.TurnCount;
            TurnStarted();
        }
        if (game.PlayWithAI && game.GameStarted && !game.GameOver && !game.GamePause && !DataManager.Instance.IsMyTurn && game.AllIsSleeping)
        {
            AI.AIBase ai = CurrentAI;
            if (ai.Running && Time.time - aiStarted > 20f)
            {
                // A turn routine that broke off never ends by itself: the AI thinks again.
                ai.Running = false;
                ai.Caluculating = false;
            }
            if (!ai.Caluculating && (!game.Shoted || WaitingForHole) && !ai.Running)
            {
                ai.Caluculating = true;
                aiStarted = Time.time;
                StartCoroutine(ai.Play());
            }
        }
    }

    public AI.AIBase CurrentAI
    {
        get
        {
            if (IsSnooker) return snookerAI;
            if (IsSide) return _9ballAI;
            return eightBallAI;
        }
    }

    void EndShot()
    {
        ShotRunning = false;
        RefreshNotInHole();
        NewGameManager game = NewGameManager.Instance;
        game.AllIsSleeping = true;
        game.NetWorkAllIsSleeping = true;
        game.LastMySleepTime = Time.realtimeSinceStartup;
        if (!reportShot) return;
        Vector3[] positions = new Vector3[AllBallsList.Count];
        for (int i = 0; i < positions.Length; i++) positions[i] = AllBallsList[i].PhysicsPosition;
        randNow++;
        Send(new SyncAllIsSleeping());
        Send(new SyncBallPos(positions, game.FirstHitBallID, game.HitWallsCount, randNow));
    }

    /// <summary>
    /// A turn has begun (a turn message reached the game): the cue ball comes back if it was
    /// potted, and the cue points at a ball the shooter may hit.
    /// </summary>
    void TurnStarted()
    {
        if (CueBall.ballIsOut)
        {
            CueBall.PutBack(FreeSpot(IsSnooker ? CueBall.DefaultPosition : HeadSpot));
            RefreshNotInHole();
        }
        PoolBall target = NearestTarget(DataManager.Instance.IsMyTurn);
        if (target != null) CueController.AimAt(target.PhysicsPosition);
        // The hand sign tells the player that the cue ball may be placed.
        DragWhiteBallShowUI signs = WhiteBallSigns;
        if (signs == null) return;
        if (DataManager.Instance.IsMyTurn && BallInHand) signs.ShowHand();
        else signs.Show();
    }

    /// <summary>The signs over the table while the cue ball is in hand, null when none.</summary>
    public DragWhiteBallShowUI WhiteBallSigns
    {
        get { return UIManager.Instance.GetUI("DragWhiteBallShowUI") as DragWhiteBallShowUI; }
    }

    /// <summary>The free point nearest to the wanted one, looking along the table's length.</summary>
    public Vector3 FreeSpot(Vector3 wanted)
    {
        for (int i = 0; i < 200; i++)
        {
            float dx = (i % 2 == 0 ? 1 : -1) * (i / 2) * PoolPhysics.BallRadius * 0.5f;
            Vector3 p = new Vector3(wanted.x + dx, wanted.y, wanted.z);
            if (PoolPhysics.IsFree(AllBallsList, p, null)) return p;
        }
        return wanted;
    }

    /// <summary>The balls the shooter (the local player, or else the opponent) may hit first.</summary>
    public List<PoolBall> LegalTargets(bool forMe)
    {
        List<PoolBall> list = new List<PoolBall>();
        int target = NewGameManager.Instance.TargetBall;
        if (IsSnooker)
        {
            for (int i = 1; i < AllBallsList.Count; i++)
            {
                PoolBall b = AllBallsList[i];
                if (b.ballIsOut) continue;
                if (target == 1 ? b.ID <= 15 : (target == 0 ? b.ID >= 16 : b.ID == target + 14)) list.Add(b);
            }
        }
        else if (IsSide)
        {
            for (int i = 1; i < AllBallsList.Count; i++)
            {
                if (!AllBallsList[i].ballIsOut && AllBallsList[i].ID == target) list.Add(AllBallsList[i]);
            }
        }
        else
        {
            // TargetBall: 1 the local player has the big balls, -1 the small ones, 0 open table.
            int group = forMe ? target : -target;
            for (int i = 1; i < AllBallsList.Count; i++)
            {
                PoolBall b = AllBallsList[i];
                if (b.ballIsOut || b.ID == 8) continue;
                if (group == 0 || (b.ID - 8) * group > 0) list.Add(b);
            }
            if (list.Count == 0 && !AllBallsList[8].ballIsOut) list.Add(AllBallsList[8]);
        }
        if (list.Count == 0)
        {
            for (int i = 1; i < AllBallsList.Count; i++)
            {
                if (!AllBallsList[i].ballIsOut) list.Add(AllBallsList[i]);
            }
        }
        return list;
    }

    PoolBall NearestTarget(bool forMe)
    {
        PoolBall best = null;
        float bestD = float.MaxValue;
        foreach (PoolBall b in LegalTargets(forMe))
        {
            float d = (b.PhysicsPosition - CueBall.PhysicsPosition).sqrMagnitude;
            if (d < bestD)
            {
                bestD = d;
                best = b;
            }
        }
        return best;
    }

    /// <summary>Shows the six pockets to pick from; the shot waits for the pick while the time runs.</summary>
    public void InitSelectBag()
    {
        SelectedHole = -1;
        WaitingForHole = true;
        ShowBags();
    }

    /// <summary>Hides the pockets at the start of a turn.</summary>
    public void ResetSelectBallBag()
    {
        WaitingForHole = false;
        SelectedHole = -1;
        HideBags();
    }

    /// <summary>A pocket was picked (the bag marked itself): the others go back to plain, the shot may go.</summary>
    public void RefreshBallBag()
    {
        PickedBag(ref SelectedHole);
        WaitingForHole = false;
    }

    /// <summary>A called pocket picked without the bags (the AI's call).</summary>
    public void SelectHole(int hole)
    {
        SelectedHole = hole;
        WaitingForHole = false;
    }

    void ShowBags()
    {
        bagsShown = true;
        if (selectBags == null || selectBags.Length == 0)
        {
            selectBags = new SelectBag[PoolPhysics.Pockets.Length];
            for (int i = 0; i < selectBags.Length; i++)
            {
                GameObject go = new GameObject("SelectBag" + i);
                go.transform.SetParent(transform, false);
                go.transform.localPosition = PoolPhysics.Pockets[i];
                selectBags[i] = go.AddComponent<SelectBag>();
                selectBags[i].Id = i;
                selectBags[i].Icon = go.AddComponent<UISprite>();
            }
        }
        for (int i = 0; i < selectBags.Length; i++)
        {
            selectBags[i].gameObject.SetActive(true);
            selectBags[i].ISelected = false;
            selectBags[i].Icon.spriteName = "white-circle";
        }
    }

    void HideBags()
    {
        bagsShown = false;
        if (selectBags == null) return;
        for (int i = 0; i < selectBags.Length; i++)
        {
            selectBags[i].ISelected = false;
            selectBags[i].gameObject.SetActive(false);
        }
    }

    void PickedBag(ref int picked)
    {
        if (selectBags == null) return;
        int was = picked;
        for (int i = 0; i < selectBags.Length; i++)
        {
            if (selectBags[i].ISelected && selectBags[i].Id != was) picked = selectBags[i].Id;
        }
        for (int i = 0; i < selectBags.Length; i++)
        {
            if (selectBags[i].Id == picked) continue;
            selectBags[i].ISelected = false;
            selectBags[i].Icon.spriteName = "white-circle";
        }
    }

    /// <summary>Snooker: the colours potted this turn go back to their spots (or the nearest free point).</summary>
    public void PutColorBallsBackToTheDefaultPosition()
    {
        foreach (PoolBall ball in TurnColorBallsInHoleList)
        {
            Vector3 spot = ball.DefaultPosition;
            if (!PoolPhysics.IsFree(AllBallsList, spot, ball))
            {
                for (int i = 1; i < 100; i++)
                {
                    Vector3 p = new Vector3(spot.x + i * PoolPhysics.BallRadius * 0.5f, spot.y, spot.z);
                    if (PoolPhysics.IsFree(AllBallsList, p, ball))
                    {
                        spot = p;
                        break;
                    }
                }
            }
            ball.PutBack(spot);
        }
        TurnColorBallsInHoleList.Clear();
        RefreshNotInHole();
    }

    /// <summary>Puts the cue ball where the other player placed it.</summary>
    public void SetWhiteBallPosFromServer(Vector3 position)
    {
        CueBall.PutBack(new Vector3(position.x, CueBall.PhysicsPosition.y, position.z));
        RefreshNotInHole();
    }

    /// <summary>Places the cue ball by hand (ball in hand), if the point is free, and tells the other side.</summary>
    public bool MoveWhiteBall(Vector3 position)
    {
        Vector3 p = new Vector3(position.x, CueBall.PhysicsPosition.y, position.z);
        if (!PoolPhysics.IsFree(AllBallsList, p, CueBall)) return false;
        IsMoveWhiteBall = true;
        CueBall.PutBack(p);
        RefreshNotInHole();
        Send(new SyncWhiteBallPosition(p, true));
        return true;
    }

    /// <summary>A random draw for the AI's aim, from the engine's Random, which each start seeds anew.</summary>
    public float NextRandom()
    {
        return Random.value;
    }
}
