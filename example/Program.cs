using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part for the periodic table scene, then reads commands from standard
/// input: an element's number, "click &lt;orbital&gt;", a key name, or "wait &lt;seconds&gt;".
/// </summary>
public static class Program {

    public static void Main() {
        TextWriter output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        var scene = new PeriodicTableScene();
        Host.Frame();
        Show(output, scene, log);

        string line;
        while ((line = Console.In.ReadLine()) != null) {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            output.WriteLine("> " + line.Trim());
            try {
                if (int.TryParse(words[0], out int atomicNumber)) {
                    scene.table.OnElementSelected(atomicNumber);
                }
                else if (words[0] == "click" && words.Length > 1 && scene.orbitals.TryGetValue(words[1], out ObjectClickable orbital)) {
                    // The laser hits nothing where the orbital is not shown.
                    if (!orbital.gameObject.activeInHierarchy) {
                        output.WriteLine("nothing hit: " + words[1] + " is not shown");
                        continue;
                    }
                    PeriodicTableScene.Click(orbital);
                }
                else if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], out float seconds)) {
                    Host.Run(seconds);
                }
                else if (Enum.TryParse(words[0], out KeyCode key)) {
                    Host.PressKey(key);
                }
                else {
                    output.WriteLine("unknown command");
                    continue;
                }
            }
            catch (Exception e) {
                // As Unity does with an event's callback: the exception is logged and the program goes on.
                Debug.LogException(e);
            }
            // Runs until the bullet and the orbital copies have landed.
            Host.Frame();
            while (UnityEngine.Object.FindObjectsOfType<iTween>().Length > 0) Host.Frame();
            Show(output, scene, log);
        }
    }

    static void Show(TextWriter output, PeriodicTableScene scene, StringWriter log) {
        ElectronOrbitManager manager = ElectronOrbitManager.instance;
        output.WriteLine($"  element: {manager.elememtName.text} [{manager.eleConfig.text}], electrons left {scene.table.remainingElectrons}, filling done {scene.table.isOrbitslFillingDone}, bullet shown {scene.shooting._bulletObj.GetComponent<MeshRenderer>().enabled}");
        var shown = scene.orbitals.Values.Where(o => o.OneElectron.Count > 0 && o.GetComponent<OrbitalProperties>().OrbitalsValEles.text.Length > 0);
        output.WriteLine("  orbitals: " + string.Join(", ", shown.Select(o => {
            Transform label = o.iconConfigText.transform;
            bool electrons = o.OneElectron[0].GetComponent<MeshRenderer>().enabled;
            string arrows = label.GetChild(0).GetComponent<Text>().text;
            return $"{o.name} [{(arrows == "" ? "-" : arrows)} {label.GetChild(1).GetComponent<Text>().text}" + (electrons ? ", electrons shown]" : "]");
        })));
        output.WriteLine("  hint cards: " + string.Join(" ", scene.table.HintCard.Where(c => c.activeSelf).Select(c => c.name)));
        output.WriteLine("  subtitle: " + scene.robo.displayText.text);
        string[] logged = log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        output.WriteLine("  log: " + string.Join(" | ", logged));
        log.GetStringBuilder().Clear();
    }
}
