using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PeriodicTableTests {

    [Fact]
    public void ElementDataIsReadFromStreamingAssets() {
        Host.Reset();
        var reader = Scene.Make<PeriodDataReader>();
        Host.Frame();

        ElementData carbon = reader.GetElementData(6);
        Assert.Equal("Carbon", carbon.name);
        Assert.Equal(new[] { "1s2", "2s2", "2p2" }, carbon.electron_configuration);
        Assert.Equal(new[] { 2, 4 }, carbon.shells);
        Assert.Equal("Ca", reader.GetElementData(20).symbol);
        Assert.Null(reader.GetElementData(21));
        Assert.Null(reader.GetElementData(0));
    }

    [Fact]
    public void ChoosingAnElementWritesItsOrbitalsAndReadiesTheNucleus() {
        Host.Reset();
        Scene.Make<PeriodDataReader>();
        var manager = Scene.Make<ElectronOrbitManager>(active: false);
        string[] s = { "1s", "2s", "3s", "4s" }, p = { "2p1", "2p2", "2p3", "3p1", "3p2", "3p3" };
        Dictionary<string, Text> boxes = s.Concat(p).ToDictionary(n => n, n => Scene.Make<Text>(n, manager));
        manager.sOrbitals = s.Select(n => boxes[n]).ToList();
        manager.pOrbitals = p.Select(n => boxes[n]).ToList();
        manager.elememtName = Scene.Make<Text>("name");
        manager.eleConfig = Scene.Make<Text>("config");
        // Each electron's box in filling order: an s box twice, a p subshell's boxes once, then again.
        string[] order = { "1s", "1s", "2s", "2s", "2p1", "2p2", "2p3", "2p1", "2p2", "2p3", "3s", "3s", "3p1", "3p2", "3p3", "3p1", "3p2", "3p3", "4s", "4s" };
        manager.Add<FillingOrder>().order = order.Select(n => boxes[n].gameObject).ToList();
        manager.gameObject.SetActive(true);

        var table = Scene.Make<PeriodicTableInteraction>(active: false);
        table.shooting = Scene.Make<Shooting>(active: false);
        table.protonAttractorList = Scene.Make<AttractorList>();
        table.neutronAttractorList = Scene.Make<AttractorList>();
        table.learnOrbitals = new GameObject("Learn");
        table.learnOrbitals.SetActive(false);
        table.gameObject.SetActive(true);
        Host.Frame();

        table.OnElementSelected(8);

        Assert.Equal("Oxygen", manager.elememtName.text);
        Assert.Equal("1s2 2s2 2p4", manager.eleConfig.text);
        Assert.Equal(new[] { "↑↓", "↑↓", "", "", "↑↓", "↑", "↑", "", "", "" }, s.Concat(p).Select(n => boxes[n].text));
        Assert.Equal(new[] { "1s", "1s", "2s", "2s", "2p1", "2p2", "2p3", "2p1" }, manager.availableOlrbitals.Take(8).Select(o => o.name));
        Assert.Same(boxes["1s"].gameObject, manager.curOrbitalObj);
        Assert.Equal(8, table.shooting.electronCount);
        Assert.Equal(8, table.protonAttractorList.count);
        Assert.Equal(8, table.neutronAttractorList.count);
        Assert.True(table.learnOrbitals.activeSelf);
    }
}
