/*
 * Assembles the menu scene in memory for the console host. Build creates the scene-level
 * components and one inactive object per screen under a Canvas, gives UIController the screen list
 * and ApplicationController the offline and server settings, and then fills the serialized fields
 * of every created component by reflection. Fill, CreateArray and CreateValue call one another, so
 * filling one field can create child objects, components, serializable class instances and 1x1
 * art, and each of these is filled in turn. A component already in the scene is reused for any
 * field of exactly its type, which is how scene objects end up referencing each other. Team and
 * country names, read from text resources in the constructor, set the size of some arrays and the
 * names of their art.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens.Cup.CupSelection;
using Assets.Content.Scripts.Core.UI.Screens.Cup.GroupStage;
using Assets.Content.Scripts.Core.UI.Screens.Cup.PlayOff;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.Core.UI.Screens.HUDScreen;
using Assets.Content.Scripts.Core.UI.Screens.Leage.Main;
using Assets.Content.Scripts.Core.UI.Screens.Loading;
using Assets.Content.Scripts.Core.UI.Screens.Login;
using Assets.Content.Scripts.Core.UI.Screens.MatchBall;
using Assets.Content.Scripts.Core.UI.Screens.Matches.NextMatch;
using Assets.Content.Scripts.Core.UI.Screens.NeedUpdate;
using Assets.Content.Scripts.Core.UI.Screens.NoInternet;
using Assets.Content.Scripts.Core.UI.Screens.Options;
using Assets.Content.Scripts.Core.UI.Screens.QuickLoading;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.Core.UI.Screens.Quit;
using Assets.Content.Scripts.Core.UI.Screens.Store;
using Assets.Content.Scripts.Core.UI.Screens.TeamSelection;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Defeat;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.SecondPlace;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Victory;
using Assets.Content.Scripts.Core.UI.Screens.Tutorial;
using Assets.Content.Scripts.Core.UI.Screens.Warning;
using Assets.Content.Scripts.System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Builds what the menu scene file holds: the scene objects and every screen, their serialized
    /// fields filled with new child objects and blank placeholder art named after what it shows.
    /// </summary>
    public class MenuScene
    {
        /// <summary>
        /// Pairs each screen type with the component class that implements it. Build creates the
        /// screens in this order, so it is also the order of UIController's entries and of the
        /// Canvas children. A ScreenType with no pair here gets no screen object.
        /// </summary>
        public static readonly (ScreenType Type, Type Screen)[] ScreenTypes =
        {
            (ScreenType.LoadingScreen, typeof(LoadingScreen)),
            (ScreenType.QuickLoadingScreen, typeof(QuickLoadingScreen)),
            (ScreenType.NoInternetScreen, typeof(NoInternetScreen)),
            (ScreenType.LoginScreen, typeof(LoginScreen)),
            (ScreenType.Start, typeof(StartScreen)),
            (ScreenType.NeedUpdateScreen, typeof(NeedUpdateScreen)),
            (ScreenType.StoreScreen, typeof(StoreScreen)),
            (ScreenType.TeamSelectionScreen, typeof(TeamSelection)),
            (ScreenType.CupSelectionScreen, typeof(CupSelectionScreen)),
            (ScreenType.NextMatchScreen, typeof(NextMatchScreen)),
            (ScreenType.GroupStageScreen, typeof(GroupStageScreen)),
            (ScreenType.PlayOffScreen, typeof(PlayOffScreen)),
            (ScreenType.VictoryScreen, typeof(VictoryScreen)),
            (ScreenType.SecondPlaceScreen, typeof(SecondPlaceScreen)),
            (ScreenType.DefeatScreen, typeof(DefeatScreen)),
            (ScreenType.OptionsScreen, typeof(OptionsScreen)),
            (ScreenType.NewGameWarningScreen, typeof(NewLeageWarningScreen)),
            (ScreenType.HallOfFameScreen, typeof(HallOfFameScreen)),
            (ScreenType.LeageTableScreen, typeof(LeageTableScreen)),
            (ScreenType.QuitScreen, typeof(QuitScreen)),
            (ScreenType.TutorialScreen, typeof(TutorialScreen)),
            (ScreenType.MatchBallScreen, typeof(MatchBallScreen)),
            (ScreenType.HUDScreen, typeof(HUDScreen))
        };

        /// <summary>Array lengths the scripts expect, by field name; other arrays stay empty.</summary>
        private static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
        {
            ["_playerBootsTextures"] = 8, ["_userTeamShots"] = MatchLogic.TurnsPerMatch,
            ["_aiTeamShots"] = MatchLogic.TurnsPerMatch, ["_firstPlayOffStageMatchViews"] = 8,
            ["_secondPlayOffStageMatchViews"] = 4, ["_quaterFinalMatchViews"] = 2, ["_finalMatchView"] = 1,
            ["_stageIndicators"] = 6, ["_tournamentViews"] = TournamentsStorage.CupFeaturesList.Count,
            ["_elementsInRatingViews"] = 3, ["_toggles"] = 2, ["_completedMatchElements"] = 1,
            ["_hiddenWhenLoadingGameObjects"] = 1, ["_cupInResultScreenIcons"] = 2,
            ["_leageInResultScreenIcons"] = 2, ["_elementsWin"] = 1, ["_elementsNoteWin"] = 1,
            ["_homeTeamFlags"] = 1, ["_guestTeamFlags"] = 1, ["_teamInRatingViews"] = 5,
            ["_tickerContentViews"] = 3
        };

        /// <summary>
        /// Int fields set by name on every object Fill visits, whatever value they already hold.
        /// Fill checks this table before the array and null cases, so a field named here always
        /// ends with this value.
        /// </summary>
        private static readonly Dictionary<string, int> IntValues = new Dictionary<string, int>
        {
            ["_countInPage"] = 8, ["_seasonInfoViewsInPanelCount"] = 3
        };

        /// <summary>
        /// Field names whose created child objects start inactive. CreateChild also starts any
        /// object inactive when its name contains Prefab or Template.
        /// </summary>
        private static readonly string[] HiddenObjects = { "_unlockWindow", "_page", "_markTemplate" };

        /// <summary>
        /// Holds the scene-level components and the screen components in creation order.
        /// CreateValue returns the first of these whose type matches exactly, and FindAll searches
        /// everything under their roots.
        /// </summary>
        private readonly List<Component> _sceneObjects = new List<Component>();
        private readonly string[] _teamNames;
        private readonly string[] _countryNames;

        /// <summary>
        /// The constructor is private, so scenes are only made through Build.
        /// </summary>
        private MenuScene()
        {
            // Only the first space-separated word of each line is kept as the team name.
            // ReadResource has already dropped blank lines, so these indexes line up with the art
            // arrays sized from this list.
            _teamNames = ReadResource("TeamsData/Teams.txt").Select(v => v.Split(' ')[0]).ToArray();
            _countryNames = ReadResource("CountriesData/Countries.txt");
        }

        public ApplicationController ApplicationController { get; private set; }

        public UIController UIController { get; private set; }

        public GameManager GameManager { get; private set; }

        public Dictionary<ScreenType, GameObject> Screens { get; } = new Dictionary<ScreenType, GameObject>();

        /// <summary>
        /// The order of steps matters. The scene components, the screens and the
        /// ApplicationController all exist before the final Fill pass, so Fill finds them in
        /// _sceneObjects and wires them into each other's fields instead of creating new copies.
        /// The server address is only set when one is given; otherwise the field keeps its
        /// initializer.
        /// </summary>
        public static MenuScene Build(bool useOfflineMode, string serverAddress)
        {
            var scene = new MenuScene();
            scene.UIController = scene.AddSceneObject<UIController>();
            scene.AddSceneObject<EventsHolder>();
            scene.AddSceneObject<OldUIController>();
            scene.AddSceneObject<ContentProvider>();
            scene.GameManager = scene.AddSceneObject<GameManager>();
            // The Canvas itself is not in _sceneObjects, but FindAll still reaches it as the root
            // of the screens.
            var canvas = new GameObject("Canvas");
            var entries = new List<UIController.ScreenEntry>();
            foreach (var (type, screenType) in ScreenTypes)
            {
                var screen = new GameObject(screenType.Name);
                screen.transform.SetParent(canvas.transform, false);
                // Screens start inactive, and PrintScreens prints only open screens whose object
                // is active.
                screen.SetActive(false);
                scene._sceneObjects.Add(screen.AddComponent(screenType));
                scene.Screens[type] = screen;
                entries.Add(new UIController.ScreenEntry { Type = type, Screen = screen });
            }
            // _screens receives the whole entry list once every screen exists.
            SetField(scene.UIController, "_screens", entries);
            scene.ApplicationController = scene.AddSceneObject<ApplicationController>();
            SetField(scene.ApplicationController, "_useOfflineMode", useOfflineMode);
            if (serverAddress != null)
                SetField(scene.ApplicationController, "_serverAddress", serverAddress);

            // Every scene-level and screen component is filled. Fields that the components' own
            // initializers left non-null are kept, except arrays and names listed in IntValues.
            foreach (var component in scene._sceneObjects.ToList())
                scene.Fill(component, component.gameObject);
            return scene;
        }

        /// <summary>
        /// A new object of the type, a component on its own object or a plain serializable class,
        /// with its serialized fields filled as in the scene.
        /// </summary>
        public T Create<T>()
        {
            // The new GameObject named after T is the owner. If a scene component has exactly type
            // T, CreateValue returns that existing component instead of adding a new one.
            return (T)CreateValue(typeof(T), typeof(T).Name, new GameObject(typeof(T).Name));
        }

        /// <summary>The scene's components of a type, the active ones first.</summary>
        public IEnumerable<T> Find<T>() where T : Component
        {
            return FindAll(typeof(T)).Cast<T>();
        }

        public IEnumerable<Component> FindAll(Type type)
        {
            // Searches every object under the distinct roots of the scene objects, inactive ones
            // included. OrderBy is stable, so hierarchy order is kept within the active group and
            // within the inactive group.
            return AllComponents(_sceneObjects.Select(v => v.transform.root).Distinct())
                .Where(type.IsInstanceOfType)
                .OrderBy(v => v.gameObject.activeInHierarchy ? 0 : 1);
        }

        /// <summary>
        /// Used with FieldOf, so private fields declared on base classes can be set as well.
        /// </summary>
        public static void SetField(object target, string name, object value)
        {
            FieldOf(target.GetType(), name).SetValue(target, value);
        }

        public static object GetField(object target, string name)
        {
            return FieldOf(target.GetType(), name).GetValue(target);
        }

        private static FieldInfo FieldOf(Type type, string name)
        {
            // Walks up the base types because GetField with these flags does not return private
            // fields declared on a base class.
            for (; type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return field;
            }
            // Thrown only when no class in the inheritance chain declares the name.
            throw new ArgumentException($"No field {name}");
        }

        private static IEnumerable<Component> AllComponents(IEnumerable<Transform> roots)
        {
            foreach (var root in roots)
            {
                // includeInactive is true, so components under the inactive screens are found too.
                foreach (var component in root.gameObject.GetComponentsInChildren<Component>(true))
                    yield return component;
            }
        }

        private T AddSceneObject<T>() where T : Component
        {
            // Each scene-level component gets its own root GameObject named after its type.
            var component = new GameObject(typeof(T).Name).AddComponent<T>();
            _sceneObjects.Add(component);
            return component;
        }

        /// <summary>Fills the empty serialized fields that the game's own types declare.</summary>
        private void Fill(object target, GameObject owner)
        {
            // Only types from the assembly that holds Cup are walked, so fields declared by engine
            // base classes such as MonoBehaviour are left alone. DeclaredOnly together with the
            // base-type loop visits each field exactly once.
            for (var type = target.GetType(); type != null && type.Assembly == typeof(Cup).Assembly; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Follows Unity's serialization rule: public fields, or private ones marked
                    // SerializeField. All other fields are skipped.
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                        continue;
                    // IntValues wins over the other cases. Arrays always go through CreateArray,
                    // which keeps an existing array and fills only its null slots. Any other field
                    // is created only when it is null.
                    if (IntValues.TryGetValue(field.Name, out var intValue))
                        field.SetValue(target, intValue);
                    else if (field.FieldType.IsArray)
                        field.SetValue(target, CreateArray(field, (Array)field.GetValue(target), owner));
                    else if (field.GetValue(target) == null)
                        field.SetValue(target, CreateValue(field.FieldType, field.Name, owner));
                }
            }
        }

        private Array CreateArray(FieldInfo field, Array existing, GameObject owner)
        {
            var elementType = field.FieldType.GetElementType();
            // An existing array keeps its length. Otherwise _ratingHighlightColors gets 3 and
            // other names are sized by ArrayLength. That returns 0 for unlisted names, so such a
            // field becomes an empty array rather than null.
            var length = existing?.Length ?? (field.Name == "_ratingHighlightColors" ? 3 : ArrayLength(field.Name));
            var array = existing ?? Array.CreateInstance(elementType, length);
            for (var i = 0; i < length; i++)
            {
                // Colour elements are always overwritten, even in an existing array. Element i
                // becomes (1, 0.8 − 0.3·i, 0), so three colours give (1, 0.8, 0), (1, 0.5, 0) and
                // (1, 0.2, 0).
                if (elementType == typeof(Color))
                    array.SetValue(new Color(1f, 0.8f - 0.3f * i, 0f), i);
                else if (array.GetValue(i) == null)
                    array.SetValue(CreateValue(elementType, $"{field.Name}[{i}]", owner, i), i);
            }
            return array;
        }

        /// <summary>
        /// _countryFlags follows the country list. Any name ending in teamicons, in any case, and
        /// _playerModelTextures follow the team list, so each team or country gets exactly one
        /// entry.
        /// </summary>
        private int ArrayLength(string fieldName)
        {
            if (fieldName == "_countryFlags")
                return _countryNames.Length;
            if (fieldName.ToLower().EndsWith("teamicons") || fieldName == "_playerModelTextures")
                return _teamNames.Length;
            return ArrayLengths.TryGetValue(fieldName, out var length) ? length : 0;
        }

        /// <summary>
        /// Tries each case in order: an existing scene component of exactly this type, then art,
        /// materials, child objects, components and serializable classes. Strings get an empty
        /// value and anything else gets null. Components and serializable objects are filled in
        /// turn, so the recursion goes on until only such leaves remain.
        /// </summary>
        private object CreateValue(Type type, string name, GameObject owner, int index = -1)
        {
            // The match is on the exact type, so a field typed as a base class of a scene
            // component still gets a new object.
            var sceneObject = _sceneObjects.FirstOrDefault(v => v.GetType() == type);
            if (sceneObject != null)
                return sceneObject;
            if (type == typeof(Sprite))
                return CreateSprite(ArtName(name, index));
            if (type == typeof(Texture2D) || type == typeof(Texture))
                return CreateTexture(ArtName(name, index));
            if (type == typeof(Material))
                return new Material(Shader.Find("Standard")) { name = name.TrimStart('_') };
            // Components and plain objects are placed on a new child of the owner, named after the
            // field.
            if (type == typeof(GameObject))
                return CreateChild(name, owner);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var child = CreateChild(name, owner);
                // A Transform cannot be added with AddComponent, so the child's own transform is
                // returned instead.
                if (typeof(Transform).IsAssignableFrom(type))
                    return child.transform;
                var component = child.AddComponent(type);
                // A renderer gets one Standard material named after the field.
                if (component is Renderer renderer)
                    renderer.sharedMaterials = new[] { new Material(Shader.Find("Standard")) { name = name.TrimStart('_') } };
                // The child is passed as the owner, so whatever the new component needs is created
                // beneath it.
                Fill(component, child);
                return component;
            }
            // The non-public constructor is allowed. The instance is filled with the same owner,
            // so any objects it needs become children of that owner.
            if (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute)))
            {
                var value = Activator.CreateInstance(type, true);
                Fill(value, owner);
                return value;
            }
            return type == typeof(string) ? string.Empty : null;
        }

        private GameObject CreateChild(string name, GameObject owner)
        {
            // The leading underscore of the field name is dropped, for example _page becomes page.
            var child = new GameObject(name.TrimStart('_'));
            child.transform.SetParent(owner.transform, false);
            // Objects named in HiddenObjects, and any name containing Prefab or Template, start
            // inactive.
            if (HiddenObjects.Contains(name) || name.Contains("Prefab") || name.Contains("Template"))
                child.SetActive(false);
            return child;
        }

        /// <summary>Team, country and boots art is named after the team or country it shows.</summary>
        private string ArtName(string name, int index)
        {
            // index is the array position passed by CreateArray, so _teamIcons[2] is named after
            // the third team with " icon" added.
            if (name.ToLower().Contains("teamicons"))
                return $"{_teamNames[index]} icon";
            if (name.Contains("countryFlags"))
                return $"{_countryNames[index]} flag";
            if (name.Contains("playerModelTextures"))
                return $"{_teamNames[index]} kit";
            // Other art takes the field name without its leading underscore, for example
            // _soundOnIcon becomes soundOnIcon.
            return name.TrimStart('_');
        }

        private static Sprite CreateSprite(string name)
        {
            // The sprite covers the single pixel of a 1x1 texture with a centred pivot. Its name
            // is what Program prints inside angle brackets.
            var sprite = Sprite.Create(CreateTexture(name), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        private static Texture2D CreateTexture(string name)
        {
            return new Texture2D(1, 1) { name = name };
        }

        private static string[] ReadResource(string path)
        {
            // Reads from a Resources folder beside the running program. Blank lines are dropped so
            // they never become a team or a country.
            return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path))
                .Where(v => v.Length > 0).ToArray();
        }
    }
}
