/*
 * Builds in code the child objects and links that the 28 game's scene holds, as Configure is
 * called once for each root component. Configure branches on the root's type; it stores the
 * PubBallArea and _28Buttons roots in static fields that later roots read (the hidden area reuses
 * the public area's tween, and the table links the buttons), so Roots must stay in this order.
 * Child, Button and Ball create objects, while Get and Drop reach fields by reflection, and Drop
 * detaches placeholder children it replaces.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The 28 game's scene "Test": its roots, and what the scene holds under them and between
    /// them (the fifteen public balls, the three hidden balls, each seat's ball places, the chips
    /// of the pot, the raise buttons, the frames of the judgment, the balls of the score dialog,
    /// the buttons' targets). The seats and the pot sit under a root of their own that comes
    /// first, so that, as in the scene, they are set up before GlobalUI starts the table.
    /// </summary>
    public static class TwentyEightScene
    {
        /// <summary>
        /// Order matters: PubBallArea must come before HideBallArea, and _28Buttons before
        /// GlobalUI, because the later ones read the static fields the earlier ones set.
        /// </summary>
        public static readonly Type[] Roots =
        {
            typeof(PubBallArea), typeof(CutDownController), typeof(_28Buttons), typeof(HideBallArea),
            typeof(JudgmentController), typeof(ShowScoreDialog), typeof(GlobalUI),
        };

        /// <summary>
        /// Each seat has ten public places plus place 0 for the hidden ball, which makes 11 places;
        /// the score dialog grid gets the same 11 sprites.
        /// </summary>
        const int PublicPlaces = 10;

        /// <summary>
        /// Static, so these keep the last configured objects until the roots are configured again.
        /// </summary>
        static PubBallArea pubBalls;
        static _28Buttons buttons;

        public static void Configure(Component root)
        {
            if (root is PubBallArea area)
            {
                pubBalls = area;
                area.gameObject.AddComponent<TweenPosition>();
                // Fifteen balls 60 apart at y 300: ball 1 at x -420 and ball 15 at x 420, a row
                // centred on the area.
                for (int id = 1; id <= 15; id++)
                    Ball(area.transform, id, new Vector3(-420f + 60f * (id - 1), 300f, 0f));
            }
            else if (root is CutDownController cutDown)
            {
                Child(cutDown.transform, "time").AddComponent<UILabel>();
            }
            else if (root is _28Buttons b)
            {
                buttons = b;
                // Five raise buttons at x -200, -100, 0, 100 and 200.
                for (int i = 0; i < 5; i++)
                {
                    GameObject raise = Child(b.raiseButtons.transform, "raise_" + i);
                    raise.transform.localPosition = new Vector3(-200f + 100f * i, 100f, 0f);
                    raise.AddComponent<UISprite>();
                    raise.AddComponent<BoxCollider>();
                    UIButton button = raise.AddComponent<UIButton>();
                    GameObject number = Child(raise.transform, "number");
                    number.AddComponent<UILabel>();
                    // number is a fresh local in each iteration, so each button passes its own
                    // label to Add.
                    EventDelegate.Add(button.onClick, () => b.Add(number));
                }
                b.dontNeedButton.AddComponent<UISprite>();
                b.dontNeedButton.AddComponent<BoxCollider>();
                EventDelegate.Add(b.dontNeedButton.AddComponent<UIButton>().onClick, b.Call2Button);
                Button(b.transform, "call", b.Call1Button);
                Button(b.transform, "raise", b.RaiseButton);
                Button(b.transform, "fold", b.FoldButton);
            }
            else if (root is HideBallArea hide)
            {
                hide.gameObject.AddComponent<TweenPosition>();
                // Needs PubBallArea configured first; otherwise pubBalls is null and this throws
                // NullReferenceException.
                Drop(hide, "pubTW", pubBalls.GetComponent<TweenPosition>());
                Drop(hide, "firstClient", null);
                // Three hidden balls, all with id 0, at x -60, 0 and 60.
                for (int i = 0; i < 3; i++)
                    Ball(hide.transform, 0, new Vector3(-60f + 60f * i, 0f, 0f));
            }
            else if (root is JudgmentController judgment)
            {
                for (int i = 0; i < 3; i++)
                {
                    GameObject frame = Child(judgment.transform, "frame" + i);
                    frame.AddComponent<UISprite>();
                    frame.AddComponent<TweenScale>();
                }
            }
            else if (root is ShowScoreDialog dialog)
            {
                GameObject grid = Child(dialog.transform, "balls");
                // Moved to be the dialog's first child.
                grid.transform.SetSiblingIndex(0);
                grid.AddComponent<UIGrid>();
                for (int i = 0; i < PublicPlaces + 1; i++)
                    Child(grid.transform, "ball" + i).AddComponent<UISprite>();
            }
            else if (root is GlobalUI ui)
            {
                Table(ui);
            }
        }

        /// <summary>The three seats, the pot, the rounds and the buttons of the table.</summary>
        static void Table(GlobalUI ui)
        {
            // Private fields read by reflection; a missing field name makes Get throw.
            ClientMap left = (ClientMap)Get(ui, "leftClient");
            ClientMap right = (ClientMap)Get(ui, "rightClient");
            // The local seat sits at the bottom and the two others left and right.
            Seat(ui.middleClient, true, new Vector3(0f, -250f, 0f));
            Seat(left, false, new Vector3(-450f, 50f, 0f));
            Seat(right, false, new Vector3(450f, 50f, 0f));
            // Relies on buttons set when _28Buttons was configured earlier.
            Drop(buttons, "localClient", ui.middleClient);

            JackpotController jackpot = (JackpotController)Get(ui, "jackpot");
            GameObject particle = Child(jackpot.transform, "particle");
            particle.transform.SetSiblingIndex(0);
            particle.AddComponent<ParticleSystemMove>();
            GameObject bounds = (GameObject)Get(jackpot, "bounds");
            UILabel area = bounds.AddComponent<UILabel>();
            // The bounds object gets a 300 by 120 label area.
            area.width = 300;
            area.height = 120;
            // Thirty chips, each with a number label, are created inactive in advance.
            for (int i = 0; i < 30; i++)
            {
                GameObject chip = Child(bounds.transform, "chip" + i);
                chip.AddComponent<UISprite>();
                chip.AddComponent<TweenPosition>();
                Child(chip.transform, "number").AddComponent<UILabel>();
                chip.SetActive(false);
            }

            GameObject showScore = (GameObject)Get(ui, "showScoreButton");
            EventDelegate.Add(showScore.AddComponent<UIButton>().onClick, ui.OnShowScoreClick);

            // The table's objects come alive now, ahead of the scene's roots.
            GameObject table = new GameObject("Table");
            // Passing false keeps each object's local position, now relative to the new Table
            // object.
            foreach (string field in new[] { "middleClient", "leftClient", "rightClient", "jackpot", "round" })
                ((Component)Get(ui, field)).transform.SetParent(table.transform, false);
            showScore.transform.SetParent(table.transform, false);
            _28Buttons b = buttons;
            Button(table.transform, "back", b.ReturnButton);
        }

        /// <summary>A seat: its places of balls (0 the hidden ball's, then the public balls' in
        /// rows of five) and its signs.</summary>
        static void Seat(ClientMap seat, bool local, Vector3 at)
        {
            seat.transform.localPosition = at;
            Drop(seat, "hideBallUnit", null);
            if (!local) Drop(seat, "allscoreLabel", null);
            GameObject places = Child(seat.transform, "places");
            Transform[] all = new Transform[PublicPlaces + 1];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = Child(places.transform, "place" + i).transform;
                // Place 0 sits at (-60, 0); place i ≥ 1 goes in column (i-1)%5 and row (i-1)/5, so
                // place 1 is at (0, 0), place 5 at (240, 0), place 6 at (0, -60) and place 10 at
                // (240, -60).
                all[i].localPosition = i == 0 ? new Vector3(-60f, 0f, 0f) : new Vector3(60f * ((i - 1) % 5), -60f * ((i - 1) / 5), 0f);
            }
            seat.allBallPosition = all;

            Component icon = (Component)Get(seat, "icon");
            icon.gameObject.AddComponent<UISprite>();
            icon.gameObject.AddComponent<TweenScale>();
            Component hole = (Component)Get(seat, "hole");
            hole.gameObject.AddComponent<UISprite>();
            hole.gameObject.AddComponent<TweenScale>();
            Child(hole.transform, "content").AddComponent<UILabel>();
            Component allin = (Component)Get(seat, "allin");
            allin.gameObject.AddComponent<UISprite>();
            allin.gameObject.AddComponent<TweenScale>();
            allin.gameObject.AddComponent<TweenPosition>();
        }

        static void Ball(Transform parent, int id, Vector3 at)
        {
            GameObject ball = Child(parent, "ball_" + id);
            ball.transform.localPosition = at;
            ball.AddComponent<UISprite>();
            // The tween is added disabled.
            ball.AddComponent<TweenPosition>().enabled = false;
            _28BallUnit unit = ball.AddComponent<_28BallUnit>();
            // The id is stored in the private field _id; the hidden balls get 0.
            typeof(_28BallUnit).GetField("_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(unit, id);
        }

        static void Button(Transform parent, string name, EventDelegate.Callback onClick)
        {
            GameObject button = Child(parent, name);
            button.AddComponent<UISprite>();
            button.AddComponent<BoxCollider>();
            EventDelegate.Add(button.AddComponent<UIButton>().onClick, onClick);
        }

        /// <summary>A new object under the parent; it comes alive with its parent.</summary>
        static GameObject Child(Transform parent, string name)
        {
            GameObject child = new GameObject(name);
            // Passing false keeps the default local transform, so the child starts at its parent's
            // origin and is active with it.
            child.transform.SetParent(parent, false);
            return child;
        }

        static object Get(object target, string field)
        {
            // Finds public or non-public instance fields; an unknown name gives a null FieldInfo
            // and GetValue then throws NullReferenceException.
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>Points the field elsewhere, dropping the blank object the placeholder made for it.</summary>
        static void Drop(Component target, string field, object value)
        {
            FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Only an old value that is a direct child of the target is detached to the scene
            // root, not destroyed; old values placed elsewhere are left where they are.
            if (f.GetValue(target) is Component blank && blank.transform.parent == target.transform)
                blank.transform.SetParent(null, false);
            else if (f.GetValue(target) is GameObject go && go.transform.parent == target.transform)
                go.transform.SetParent(null, false);
            f.SetValue(target, value);
        }
    }
}
