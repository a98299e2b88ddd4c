/*
 * Runs the menu as a console program. Main builds a MenuScene, steps frames until start-up
 * settles, then reads one command per line from standard input, runs it against the scene and
 * steps more frames. Commands reach the game through public methods, button and toggle events, and
 * reflection on private fields. The open screens are rendered as indented text and printed only
 * when that text changes, and errors from a command are logged before the loop continues.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host example: starts the game on the engine stand-in, runs the frame loop and reads
    /// commands (see Help). Options: --offline, --server URL.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Seconds per simulated frame. wait uses it to turn seconds into a frame count.
        /// </summary>
        private const float FrameTime = 0.05f;

        private const string Help =
            "commands: show <ScreenType> | close | tap <Component[#n]> <Method> [args] | " +
            "click <Component[#n]> <field> [index] | wait <seconds> | " +
            "play <userShots> <userGoals> <opponentShots> <opponentGoals> | screens | help | quit";

        public static void Main(string[] args)
        {
            var offline = args.Contains("--offline");
            var serverIndex = Array.IndexOf(args, "--server");
            // --server must be followed by a value. Without the option, the controller keeps its
            // default address.
            var scene = MenuScene.Build(offline, serverIndex >= 0 ? args[serverIndex + 1] : null);
            Console.WriteLine(Help);
            // Forty frames, each followed by a 20 ms sleep, so start-up gets at least 0.8 s of
            // real time. The first view is always printed because shown starts as null.
            Settle(scene, 40, null);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Blank lines and lines starting with # are skipped without being echoed.
                if (words.Length == 0 || words[0].StartsWith("#"))
                    continue;
                if (words[0] == "quit")
                    break;
                Console.WriteLine($"> {line}");
                try
                {
                    Run(scene, words);
                }
                catch (Exception exception)
                {
                    // Reflection wraps exceptions thrown by invoked methods in
                    // TargetInvocationException, so the inner exception is the one logged.
                    Debug.LogException(exception is TargetInvocationException ? exception.InnerException : exception);
                }
                // Passing null prints the current screens once after every command. Settle then
                // prints only changes from that view.
                Settle(scene, 10, PrintScreens(scene, null));
            }
        }

        private static void Run(MenuScene scene, string[] words)
        {
            switch (words[0])
            {
                case "show":
                    scene.UIController.ShowScreen(Enum.Parse<ScreenType>(words[1]));
                    break;
                case "close":
                    scene.UIController.CloseScreen();
                    break;
                case "tap":
                    Tap(FindComponent(scene, words[1]), words[2], words.Skip(3).ToArray());
                    break;
                case "click":
                    Click(MenuScene.GetField(FindComponent(scene, words[1]), words[2]), words.Length > 3 ? int.Parse(words[3]) : 0);
                    break;
                case "wait":
                    // For example, wait 1.5 gives 1.5 / 0.05 = 30 frames. Unlike Settle, these
                    // frames run without real-time sleeps.
                    var frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
                    for (var i = 0; i < frames; i++)
                        EngineHost.Step(FrameTime);
                    break;
                case "play":
                    var numbers = words.Skip(1).Select(int.Parse).ToArray();
                    // Numbers are given from the user's side. When the user's team is the guest,
                    // the pairs are swapped: play 5 2 4 1 gives HomeShots 4, HomeGoals 1,
                    // GuestShots 5, GuestGoals 2.
                    var userIsHome = Cup.Instance.CurrentUserMatch.HomeTeam == Cup.Instance.UserTeam;
                    scene.GameManager.OnUserMatchFinished(new MatchStatistics
                    {
                        HomeShots = numbers[userIsHome ? 0 : 2], HomeGoals = numbers[userIsHome ? 1 : 3],
                        GuestShots = numbers[userIsHome ? 2 : 0], GuestGoals = numbers[userIsHome ? 3 : 1]
                    });
                    break;
                // Does nothing itself; the print that follows every command shows the screens.
                case "screens":
                    break;
                default:
                    Console.WriteLine(Help);
                    break;
            }
        }

        /// <summary>
        /// Runs frames for a while, in real time too so that web requests can finish, and prints
        /// the screens whenever they change.
        /// </summary>
        private static void Settle(MenuScene scene, int frames, string shown)
        {
            for (var i = 0; i < frames; i++)
            {
                EngineHost.Step(FrameTime);
                Thread.Sleep(20);
                // shown carries the last view forward, so each frame prints only when the view has
                // changed.
                shown = PrintScreens(scene, shown);
            }
        }

        private static Component FindComponent(MenuScene scene, string name)
        {
            var parts = name.Split('#');
            // Name#n picks the nth component with that exact class name, in FindAll's order with
            // active objects first. Without #n the first match is used.
            var index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            return scene.FindAll(typeof(Component)).Where(v => v.GetType().Name == parts[0]).ElementAt(index);
        }

        /// <summary>What a button wired in the scene does: calls a public method.</summary>
        private static void Tap(Component component, string methodName, string[] args)
        {
            // The first public method with this name and this number of parameters is used.
            var method = component.GetType().GetMethods()
                .First(v => v.Name == methodName && v.GetParameters().Length == args.Length);
            // Enum parameters are parsed by member name. Other parameters are converted with the
            // invariant culture, so decimals are written with a dot.
            var values = method.GetParameters()
                .Select((v, i) => v.ParameterType.IsEnum
                    ? Enum.Parse(v.ParameterType, args[i])
                    : Convert.ChangeType(args[i], v.ParameterType, CultureInfo.InvariantCulture))
                .ToArray();
            method.Invoke(component, values);
        }

        /// <summary>A click on a button (or a toggle) as the player makes it.</summary>
        private static void Click(object field, int index)
        {
            var target = field is Array array ? array.GetValue(index) : field;
            // A button that is not interactable, or not active and enabled, is reported and not
            // pressed.
            if (target is Selectable selectable && !(selectable.interactable && selectable.isActiveAndEnabled))
            {
                Console.WriteLine("(the button does not respond)");
                return;
            }
            // Toggles are only ever turned on here, the way a tab is chosen.
            if (target is Button button)
                button.onClick.Invoke();
            else if (target is Toggle toggle)
                toggle.isOn = true;
        }

        /// <summary>Prints the open screens unless they look as shown before; returns the view.</summary>
        private static string PrintScreens(MenuScene scene, string shown)
        {
            var output = new StringBuilder();
            // Reads UIController's private _openScreens. Only entries whose screen object is
            // active are printed.
            var openScreens = (IEnumerable<UIController.ScreenEntry>)MenuScene.GetField(scene.UIController, "_openScreens");
            foreach (var screen in openScreens.Select(v => v.Screen).Where(v => v.activeSelf))
            {
                output.AppendLine($"[{screen.name}]");
                PrintObject(screen.transform, string.Empty, output);
            }
            var view = output.ToString();
            // The spinners' fill changes every frame; a change of it alone is not printed again.
            var key = Regex.Replace(view, " fill [0-9.]+", string.Empty);
            if (key != shown)
                Console.Write(view.Length == 0 ? "(no screen open)\n" : view);
            // The key is returned rather than the full view, so the next comparison also ignores
            // fill values.
            return key;
        }

        private static void PrintObject(Transform transform, string path, StringBuilder output)
        {
            var component = transform.GetComponent<Graphic>();
            if (component != null)
            {
                // Colour is printed only when it is not white.
                var colour = component.color == Color.white ? string.Empty : $" ({component.color})";
                // Texts with content and images with a sprite or a partial fill are printed. Other
                // graphics print nothing, but their children are still visited.
                if (component is Text text && text.text.Length > 0)
                    output.AppendLine($"  {path.TrimStart('/')}: {text.text}{colour}");
                else if (component is Image image && (image.sprite != null || image.fillAmount < 1f))
                    output.AppendLine($"  {path.TrimStart('/')}: <{image.sprite?.name}>" +
                                      (image.fillAmount < 1f ? $" fill {image.fillAmount:F2}" : string.Empty) + colour);
            }
            for (var i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                // Inactive children and their subtrees are skipped. A path keeps only the parent's
                // name and the child's name, with (Clone) removed, for example Panel/Title.
                if (child.gameObject.activeSelf)
                    PrintObject(child, $"{path.Split('/').Last()}/{child.name.Replace("(Clone)", string.Empty)}", output);
            }
        }
    }
}
