using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Lab {

    /// <summary>
    /// The persistent SequenceMgr with its DebugLogger; sequence i loads scene i + 1 additively.
    /// </summary>
    public static SequenceMgr Sequences(int count, int start) {
        var logger = Make<DebugLogger>("DebugLog", active: false);
        logger.debugText = Make<Text>("DebugText", logger);
        logger.Add<Canvas>();
        logger.gameObject.SetActive(true);
        var sequences = Make<SequenceMgr>("Sequences", active: false);
        sequences.isPersistant = true;
        sequences.startScequenceNo = start;
        for (int i = 0; i < count; i++) {
            sequences.sequenceList.Add(new SequenceData { sequenceNo = i, sceneBuildNo = i + 1 });
        }
        sequences.gameObject.SetActive(true);
        return sequences;
    }
}
