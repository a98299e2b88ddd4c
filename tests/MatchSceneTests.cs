/*
 * Exercises the match-scene components one at a time on a freshly built menu scene: crowd and
 * banner texture scrolling, random pawn looks and kits, animator variant choice, Bézier curves and
 * splines with the decorator and walker built on them, the ticker and the rating rows. Each test
 * creates components through the scene, injects private fields by name with MenuScene.SetField,
 * advances the engine in fixed frames with Step, and reads the state back through Field or the
 * public members. The base constructor seeds Random with 1 before the scene is built, so random
 * choices repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.Match.Audience;
using Assets.Content.Scripts.Core.Match.Banners;
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.Pawn.Appearance;
using Assets.Content.Scripts.Core.Pawn.Utils;
using Assets.Content.Scripts.Core.UI.Screens.Rating;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The match scene's components, created as that scene holds them.
    /// </summary>
    public class MatchSceneTests : SceneTest
    {
        private readonly MenuScene _scene;

        public MatchSceneTests()
        {
            // Built once per test, because xUnit makes a new instance for every test method, after
            // the base constructor has unloaded the previous scene.
            _scene = StartGame();
        }

        /// <summary>
        /// Seven points evenly spaced on the x axis from 0 to 6 make each cubic segment a straight
        /// line, so positions along the spline are easy to predict.
        /// </summary>
        private static BezierSpline CreateSpline(bool loop)
        {
            var spline = new GameObject("spline").AddComponent<BezierSpline>();
            spline.points = Enumerable.Range(0, 7).Select(v => new Vector3(v, 0f, 0f)).ToArray();
            spline.Loop = loop;
            return spline;
        }

        [Fact]
        public void AudienceAndBannersScrollRowByRow()
        {
            var layer = _scene.Create<AudienceLayer>();
            var crowd = Field<Material>(layer, "_audienceMaterial");
            var audience = new Audience();
            MenuScene.SetField(audience, "_audienceLayers", new[] { layer });
            audience.Run();
            // 200 frames of 0.05 s is 10 s; the test expects the crowd texture offset to be a
            // third by then, 1 at 30 s in total and back to 0 at 60 s.
            Step(200, 0.05f);
            Assert.Equal(1f / 3f, crowd.mainTextureOffset.y, 3);
            Step(400, 0.05f);
            Assert.Equal(1f, crowd.mainTextureOffset.y, 3);
            Step(600, 0.05f);
            Assert.Equal(0f, crowd.mainTextureOffset.y, 3);
            // After Stop, a further 10 s must leave the offset where it was.
            layer.Stop();
            Step(200, 0.05f);
            Assert.Equal(0f, crowd.mainTextureOffset.y, 3);

            var banners = _scene.Create<StadiumBanners>();
            var config = _scene.Create<BannerConfig>();
            MenuScene.SetField(banners, "_bannerConfigs", new[] { config });
            // Dynamic mode is switched on before Activate, which the test expects to set a
            // quarter-height texture scale at once.
            MenuScene.SetField(banners, "_dynamicModeEnabled", true);
            banners.Activate();
            Assert.Equal(0.25f, config.BannerMaterial.mainTextureScale.y);
            // Cumulative times are 1.5 s for 0.25, 12.5 s for 0.5 and 23 s for 0.61; Deactivate
            // must then freeze the offset.
            Step(30, 0.05f);
            Assert.Equal(0.25f, config.BannerMaterial.mainTextureOffset.y, 3);
            Step(220, 0.05f);
            Assert.Equal(0.5f, config.BannerMaterial.mainTextureOffset.y, 3);
            Step(210, 0.05f);
            Assert.Equal(0.61f, config.BannerMaterial.mainTextureOffset.y, 3);
            banners.Deactivate();
            Step(10, 0.05f);
            Assert.Equal(0.61f, config.BannerMaterial.mainTextureOffset.y, 3);
        }

        [Fact]
        public void PawnGetsARandomLookAndTheTeamKit()
        {
            var gameObject = new GameObject("pawn");
            var pawn = gameObject.AddComponent<PawnAppearance>();
            var heads = Enumerable.Range(0, 3).Select(v => _scene.Create<HeadAppearance>()).ToArray();
            // Every face and hair object starts inactive, so after each generation the single
            // active face shows which head was chosen.
            foreach (var part in heads.SelectMany(v => new[] { Field<GameObject>(v, "_faceGameObject"), Field<GameObject>(v, "_hairGameObject") }))
                part.SetActive(false);
            MenuScene.SetField(pawn, "_headAppearances", heads);
            var faces = Enumerable.Range(0, 3).Select(v => new Texture2D(1, 1) { name = "face" + v }).ToArray();
            MenuScene.SetField(pawn, "_faceAndBodyWithoutHairTextures", faces);
            // The same textures serve as hair textures, so only the names face0 to face2 can
            // appear.
            MenuScene.SetField(pawn, "_hairTextures", faces);
            var body = _scene.Create<SkinnedMeshRenderer>();
            // The material order Skin, Boots, Uniform matches the names set below, by which the
            // pawn finds each slot; the checks read slots 0, 1 and 2.
            body.sharedMaterials = new[] { "Skin", "Boots", "Uniform" }.Select(v => new Material(Shader.Find("Standard")) { name = v }).ToArray();
            MenuScene.SetField(pawn, "_bodyMesh", body);
            MenuScene.SetField(pawn, "_skinMaterialName", "Skin");
            MenuScene.SetField(pawn, "_bootsMaterialName", "Boots");
            MenuScene.SetField(pawn, "_uniformMaterialName", "Uniform");

            var skins = new HashSet<string>();
            // Thirty draws from the seeded generator must each activate exactly one head, put that
            // head's index texture on the skin slot and share it with the head's face mesh, and
            // together must reach all three skins.
            for (var i = 0; i < 30; i++)
            {
                pawn.GenerateAppearance();
                var active = heads.Where(v => Field<GameObject>(v, "_faceGameObject").activeSelf).ToArray();
                Assert.Single(active);
                Assert.Equal("face" + System.Array.IndexOf(heads, active[0]), body.materials[0].mainTexture.name);
                Assert.Equal(body.materials[0].mainTexture, Field<SkinnedMeshRenderer>(active[0], "_faceMesh").material.mainTexture);
                Assert.StartsWith("playerBootsTextures", body.materials[1].mainTexture.name);
                skins.Add(body.materials[0].mainTexture.name);
            }
            Assert.Equal(3, skins.Count);

            // Index 4 is expected to load the kit texture named below; the "(Instance)" suffix is
            // how Unity names a renderer's own copy of a material.
            pawn.SetUniform(4);
            Assert.Equal("Spain kit", body.materials[2].mainTexture.name);
            Assert.Equal("Uniform (Instance)", body.materials[2].name);
        }

        [Fact]
        public void WallDefenderAnimationsRepeatNoVariantUntilAllWereUsed()
        {
            var manager = _scene.Create<PawnAnimatorControllerManager>();
            var animator = manager.GetComponent<Animator>();
            // The role is injected before Initialize, so initialization sees the wall defender
            // role.
            MenuScene.SetField(manager, "_pawnRole", PawnRole.WallDefender);
            manager.Initialize();

            // Six Ready calls: each half must be a permutation of 0, 1, 2, so no index repeats
            // until all three have been used.
            var ready = Enumerable.Range(0, 6).Select(v =>
            {
                manager.SetAction(PawnStatus.Ready, PawnFinalStatus.Win);
                return animator.GetInteger("readyIndex");
            }).ToArray();
            Assert.Equal(new[] { 0, 1, 2 }, ready.Take(3).OrderBy(v => v));
            Assert.Equal(new[] { 0, 1, 2 }, ready.Skip(3).OrderBy(v => v));
            Assert.True(animator.GetBool("isReady"));

            // A lazy query: SetPosingAction runs only when the assertion below enumerates it, and
            // the five results must be 0 to 4 in some order.
            var happy = Enumerable.Range(0, 5).Select(v =>
            {
                manager.SetPosingAction(PawnPosingType.Happy);
                return animator.GetInteger("happyIndex");
            });
            Assert.Equal(Enumerable.Range(0, 5), happy.OrderBy(v => v));

            manager.SetAction(PawnStatus.BallReaction, PawnFinalStatus.Lose);
            Assert.True(animator.GetBool("isBallReaction"));
            // The role changes without another Initialize; resetting the trigger clears what
            // earlier calls set, so the last assertion shows that a goalkeeper's ball reaction
            // leaves isBallReaction unset.
            MenuScene.SetField(manager, "_pawnRole", PawnRole.Goalkeeper);
            manager.SetAction(PawnStatus.BallReaction, PawnFinalStatus.Lose);
            animator.ResetTrigger("isBallReaction");
            manager.SetAction(PawnStatus.BallReaction, PawnFinalStatus.Lose);
            Assert.False(animator.GetBool("isBallReaction"));
        }

        [Fact]
        public void BezierCurvesGiveWorldPointsAndDirections()
        {
            // Vectors are compared by their formatted strings, which round the components, so
            // small float error passes. The quadratic at t = 0.5 gives 0.25·(0,0) + 0.5·(1,2) +
            // 0.25·(2,0) = (1,1); the cubic's derivative at t = 0 is 3·(p1 − p0) = (3,6).
            Assert.Equal(new Vector3(1f, 1f, 0f).ToString(), Bezier.GetPoint(Vector3.zero, new Vector3(1f, 2f, 0f), new Vector3(2f, 0f, 0f), 0.5f).ToString());
            Assert.Equal(new Vector3(3f, 6f, 0f).ToString(),
                Bezier.GetFirstDerivative(Vector3.zero, new Vector3(1f, 2f, 0f), new Vector3(2f, 0f, 0f), new Vector3(3f, 0f, 0f), 0f).ToString());

            var curve = new GameObject("curve").AddComponent<BezierCurve>();
            curve.Reset();
            curve.transform.position = new Vector3(0f, 5f, 0f);
            curve.transform.localScale = new Vector3(2f, 2f, 2f);
            // (8,5,0) is the position (0,5,0) plus twice a local point (4,0,0), so GetPoint is
            // expected to apply the transform's scale and offset to the curve Reset produced.
            Assert.Equal(new Vector3(8f, 5f, 0f).ToString(), curve.GetPoint(1f).ToString());
            Assert.Equal(new Vector3(1f, 0f, 0f).ToString(), curve.GetDirection(0.3f).ToString());

            var spline = CreateSpline(false);
            // With collinear, evenly spaced points x = 6t, so t = 0.5 gives 3, and t = 1.5 is
            // expected to clamp to the end at 6.
            Assert.Equal(new Vector3(3f, 0f, 0f).ToString(), spline.GetPoint(0.5f).ToString());
            Assert.Equal(new Vector3(6f, 0f, 0f).ToString(), spline.GetPoint(1.5f).ToString());
        }

        [Fact]
        public void SplineDecoratorSpreadsCopiesAlongTheSpline()
        {
            foreach (var loop in new[] { false, true })
            {
                var spline = CreateSpline(loop);
                var gameObject = new GameObject("decorator");
                // The object stays inactive while the fields are assigned, since Unity delays
                // Awake on an inactive object until it is activated, so any start-up work the
                // decorator does sees spline, frequency and items already set.
                gameObject.SetActive(false);
                var decorator = gameObject.AddComponent<SplineDecorator>();
                decorator.spline = spline;
                decorator.frequency = 3;
                decorator.lookForward = true;
                decorator.items = new[] { new GameObject("a").transform, new GameObject("b").transform };
                gameObject.SetActive(true);

                // Frequency 3 times two items gives six children, alternating a and b.
                Assert.Equal(6, gameObject.transform.childCount);
                // An open spline spreads six copies over 5 gaps (0, 0.2 … 1), so both ends get
                // one; a looped one uses 6 gaps, so the last copy does not land on the first.
                var step = loop ? 1f / 6f : 0.2f;
                for (var i = 0; i < 6; i++)
                {
                    var item = gameObject.transform.GetChild(i);
                    Assert.Equal(i % 2 == 0 ? "a(Clone)" : "b(Clone)", item.name);
                    Assert.Equal(spline.GetPoint(i * step).ToString(), item.position.ToString());
                }
            }
        }

        [Theory]
        [InlineData(SplineWalkerMode.Once, 1.2f, 1f)]
        [InlineData(SplineWalkerMode.Loop, 1.2f, 0.2f)]
        [InlineData(SplineWalkerMode.PingPong, 1.2f, 0.8f)]
        [InlineData(SplineWalkerMode.PingPong, 2.4f, 0.4f)]
        public void SplineWalkerMovesOnceInALoopOrPingPong(SplineWalkerMode mode, float seconds, float expectedT)
        {
            var walker = _scene.Create<SplineWalker>();
            MenuScene.SetField(walker, "_spline", CreateSpline(false));
            MenuScene.SetField(walker, "_duration", 1f);
            MenuScene.SetField(walker, "_mode", mode);
            walker.Initialize();
            // One frame passes before StartWalking and round(seconds / 0.3) − 1 after it, so the
            // frame time adds up to seconds: 1.2 s is 1 + 3 frames.
            Step(1, 0.3f);
            walker.StartWalking();
            Step((int)System.Math.Round(seconds / 0.3f) - 1, 0.3f);

            // With a 1 s duration, 1.2 s stops at 1 in Once mode, wraps to 0.2 in Loop and turns
            // back to 0.8 in PingPong; 2.4 s in PingPong is past one full round trip, at 0.4. Only
            // x is compared, to three places.
            Assert.Equal(walker.Spline.GetPoint(expectedT).x, walker.transform.position.x, 3);
        }

        [Fact]
        public void TickerFillsItsViewsInTurnAndAsksForMore()
        {
            var ticker = _scene.Create<Ticker>();
            var views = Enumerable.Range(0, 3).Select(v => _scene.Create<TickerContentView>()).ToArray();
            MenuScene.SetField(ticker, "_tickerContentViews", views);
            // Four contents go into three views: the fourth wraps to the first view, giving p3,
            // p1, p2.
            for (var i = 0; i < 4; i++)
                ticker.UpdateContentInfoWithStep(new TickerContent { Name = "p" + i, Points = i });
            Assert.Equal(new[] { "p3", "p1", "p2" }, views.Select(v => Text(v, "_nameHolder")));

            var requests = 0;
            ticker.OnUpdateTickerContentView += () => requests++;
            ticker.Initialize();
            // 0.7 s with all views in place must make no request for more content.
            Step(7, 0.1f);
            Assert.Equal(0, requests);
            // Moving one view far to the left is expected to make the ticker ask twice in the next
            // 0.7 s; after Deactivate no further requests may come.
            views[1].TickerContentViewTransform.anchoredPosition = new Vector2(-1300f, 0f);
            Step(7, 0.1f);
            Assert.Equal(2, requests);
            ticker.Deactivate();
            Step(7, 0.1f);
            Assert.Equal(2, requests);
        }

        [Fact]
        public void RatingRowsHighlightAndFrame()
        {
            var player = _scene.Create<PlayerInRatingView>();
            var team = _scene.Create<TeamInRatingView>();
            var gold = new Color(1f, 0.8f, 0f);
            player.SetTextColor(gold);
            team.SetTextColor(gold);
            Assert.Equal(gold, player.NameHolder.color);
            // The highlight is expected to turn both points texts white, overriding the gold set
            // above.
            player.SetHighlightedBackgroundState(true);
            team.SetHighlightedBackgroundState(true);
            Assert.Equal((Color.white, Color.white), (player.PointsHolder.color, team.PointsHolder.color));
            Assert.True(Field<GameObject>(team, "_highlightedBackground").activeSelf);
            player.SetPositionFrame(gold);
            Assert.Equal(gold, Field<Image>(player, "_positionFrameHolder").color);
            player.SetActiveState(false);
            team.SetActiveState(false);
            // SetActiveState(false) hides the player row, but the test expects the team row to
            // stay active.
            Assert.Equal((false, true), (player.gameObject.activeSelf, team.gameObject.activeSelf));
        }
    }
}
