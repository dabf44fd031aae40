using Protocol;
using UnityEngine;

/// <summary>
/// The cue on the table: its aim, slope and look, and the shot it gives the cue ball. A shot's
/// speed comes from the force bar (DataManager.CueForceValue), its spin from the pivot point on
/// the ball (BallPivotTrans within BallPivotRadius) and its bend from the cue's slope. While the
/// player may control the cue, a finger on the table turns the cue around the cue ball to point
/// at the finger; with the cue ball in hand, a finger that takes the cue ball places it.
/// </summary>
public class NewCueController : MonoBehaviour
{
    public const float MinSpeed = 0.4f;
    public const float MaxSpeed = 5.4f;

    /// <summary>True while a shot control (button or slider) has the touch, so a drag does not aim.</summary>
    public bool IsShotButton;

    /// <summary>The cues of the player whose turn it is, for the cue's look and durability.</summary>
    public PlayerCuesAssets cuesAssets = new PlayerCuesAssets();

    /// <summary>The cue's material; its texture is the cue in use.</summary>
    public Material CueTex = new Material();

    /// <summary>The aim on the table's plane, in radians from +x towards +z.</summary>
    public float Angle;

    /// <summary>The cue's slope in degrees (0 flat).</summary>
    public float Slope;

    /// <summary>The cue whose effect shows on the table's cue.</summary>
    public int EffectCueID;

    /// <summary>True while the finger that touched the table aims the cue.</summary>
    bool aiming;

    /// <summary>True while the finger holds the cue ball in hand.</summary>
    bool holdingWhite;

    public Vector3 Direction
    {
        get { return new Vector3(Mathf.Cos(Angle), 0f, Mathf.Sin(Angle)); }
    }

    TableController Table
    {
        get { return NewGameManager.Instance.m_kTableController; }
    }

    /// <summary>Points the cue from the cue ball at a point on the table.</summary>
    public void AimAt(Vector3 point)
    {
        Vector3 d = point - Table.CueBall.PhysicsPosition;
        Angle = Mathf.Atan2(d.z, d.x);
    }

    void Update()
    {
        if (Input.touchCount == 0 || Table == null) return;
        NewGameManager game = NewGameManager.Instance;
        Touch touch = Input.GetTouch(0);
        DragWhiteBallShowUI signs = Table.WhiteBallSigns;
        if (touch.phase == TouchPhase.Began)
        {
            bool mine = game.CanControlCue && !IsShotButton && !game.Shoted && DataManager.Instance.IsMyTurn && TableController.OnTable(touch.position);
            // The finger takes the cue ball when it lands within two balls' widths of it.
            float reach = 4f * PoolPhysics.BallRadius * TableController.PixelsPerUnit;
            holdingWhite = mine && Table.BallInHand && !game.IsDragWhiteBall
                && (touch.position - TableController.ToScreen(Table.CueBall.PhysicsPosition)).magnitude <= reach;
            aiming = mine && !holdingWhite;
            if (holdingWhite && signs != null) signs.ShowWhiteBallUI();
        }
        else if (holdingWhite && game.CanControlCue)
        {
            Vector3 p = TableController.ToTable(touch.position);
            bool placed = (!Table.IsSnooker || TableController.InD(p)) && Table.MoveWhiteBall(p);
            if (signs != null && placed) signs.HideforbidUI();
            else if (signs != null) signs.ShowforbidUI();
        }
        if (aiming && game.CanControlCue) AimAt(TableController.ToTable(touch.position));
        if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) return;
        aiming = false;
        if (!holdingWhite) return;
        holdingWhite = false;
        if (signs == null) return;
        signs.HideWhiteBallUI();
        signs.HideforbidUI();
        signs.ShowHand();
    }

    /// <summary>The local player's shot; false when the cue may not shoot now.</summary>
    public bool Shot()
    {
        NewGameManager game = NewGameManager.Instance;
        if (Table == null || !game.GameStarted || game.GameOver || game.Shoted || !game.AllIsSleeping || !DataManager.Instance.IsMyTurn)
        {
            return false;
        }
        Vector2 pivot = Vector2.zero;
        if (DataManager.Instance.BallPivotRadius > 0f)
        {
            pivot = new Vector2(DataManager.Instance.BallPivotTrans.x, DataManager.Instance.BallPivotTrans.y) / DataManager.Instance.BallPivotRadius;
        }
        SetCueSlope();
        Fire(DataManager.Instance.CueForceValue, Direction, Slope, pivot);
        return true;
    }

    /// <summary>The AI's shot, through the same cue.</summary>
    public void ShotAI(Vector3 direction, float force, float slope, Vector2 pivot)
    {
        Angle = Mathf.Atan2(direction.z, direction.x);
        Slope = slope;
        DataManager.Instance.SetForceValueFromServer(force);
        Fire(force, Direction, slope, pivot);
    }

    /// <summary>The shot of the other player's client, as the room relays it.</summary>
    public void Replay(float force, Vector3 direction, float slope, Vector2 pivot)
    {
        Angle = Mathf.Atan2(direction.z, direction.x);
        Slope = slope;
        Table.StartShot(Velocity(force, direction, slope), Spin(force, pivot), Masse(slope), false);
    }

    /// <summary>The shot of the other player's client, as the room relays it.</summary>
    public void ShotFromServer(RltShotBall shot)
    {
        Replay(shot.I, new Vector3(shot.X, 0f, shot.Z), shot.Phi, new Vector2(shot.Cuex, shot.Cuey));
    }

    void Fire(float force, Vector3 direction, float slope, Vector2 pivot)
    {
        force = Mathf.Clamp01(force);
        if (pivot.magnitude > 1f) pivot = pivot.normalized;
        Vector3 white = Table.CueBall.PhysicsPosition;
        Table.Send(new SyncShotBall(force, direction.x, direction.z, slope, pivot, white));
        Table.StartShot(Velocity(force, direction, slope), Spin(force, pivot), Masse(slope), true);
    }

    static Vector3 Velocity(float force, Vector3 direction, float slope)
    {
        float speed = (MinSpeed + Mathf.Clamp01(force) * (MaxSpeed - MinSpeed)) * Mathf.Cos(slope * Mathf.Deg2Rad);
        return direction.normalized * speed;
    }

    /// <summary>Side spin from the pivot's x, follow or draw from its y, both growing with the speed.</summary>
    static Vector2 Spin(float force, Vector2 pivot)
    {
        float speed = MinSpeed + Mathf.Clamp01(force) * (MaxSpeed - MinSpeed);
        return new Vector2(pivot.x * speed * 0.3f, pivot.y * speed * 0.6f);
    }

    static float Masse(float slope)
    {
        return Mathf.Sin(Mathf.Clamp(slope, 0f, 90f) * Mathf.Deg2Rad);
    }

    /// <summary>Takes the slope the player set, within what the cue allows.</summary>
    public void SetCueSlope()
    {
        Slope = Mathf.Clamp(DataManager.Instance.CueSlopeValue, 0f, NewGameManager.Instance.SlopeAddition);
    }

    /// <summary>Turns the aim by a small angle (the fine-tune wheel).</summary>
    public void SetCueAngle(float delta)
    {
        Angle += delta;
    }

    /// <summary>Dresses the cue as the shooter's cue.</summary>
    public void SetCuesTexture()
    {
        RoleData shooter = DataManager.Instance.IsMyTurn ? PlayerDataManager.Instance.currRoledata : PlayerDataManager.Instance.netWorkRoledata;
        int id = shooter.userbase.UsingCue;
        CueTex.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + id);
        SetCuesEffectShow(id);
    }

    public void SetCuesEffectShow(int cueID)
    {
        EffectCueID = cueID;
    }
}
