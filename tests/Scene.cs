using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Lab {

    /// <summary>
    /// The persistent SequenceMgr with its DebugLogger; sequence i loads scene i + 1, additively but for
    /// the full one.
    /// </summary>
    public static SequenceMgr Sequences(int count, int start, int full = -1) {
        var logger = Make<DebugLogger>("DebugLog", active: false);
        logger.debugText = Make<Text>("DebugText", logger);
        logger.Add<Canvas>();
        logger.gameObject.SetActive(true);
        var sequences = Make<SequenceMgr>("Sequences", active: false);
        sequences.isPersistant = true;
        sequences.startScequenceNo = start;
        for (int i = 0; i < count; i++) {
            sequences.sequenceList.Add(new SequenceData { sequenceNo = i, sceneBuildNo = i + 1, isFullScene = i == full });
        }
        sequences.gameObject.SetActive(true);
        return sequences;
    }

    /// <summary>
    /// LabManager with its two wall photos, shown, and the wall's Animator.
    /// </summary>
    public static LabManager Photos() {
        var lab = Make<LabManager>(active: false);
        Host.Set(lab, "wallPhotoOersted", new GameObject("Oersted photo"));
        Host.Set(lab, "wallPhotoFaraday", new GameObject("Faraday photo"));
        Host.Set(lab, "wallAnimator", lab.Add<Animator>());
        lab.gameObject.SetActive(true);
        return lab;
    }

    /// <summary>
    /// A private [SerializeField] field's value, as the Inspector shows it.
    /// </summary>
    public static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);
}
