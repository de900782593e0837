/*
 * Tracks loading progress as one observable number built from weighted stages. Each
 * ProgressPartType has a share in ProgressParts, and the shares add up to 1.0. IncProgress adds a
 * fraction of a stage's share to Progress and tells GameInit which stage is running. MoveProgress
 * shifts share from one stage to another without changing the total.
 */
using System.Collections.Generic;
using System.Linq;
using api;
using static api.R;
using state;
using ui.scene.splashLoader;
using ui.x.prop;
using UnityEngine;
using utils;
using utils.SimpleJSON;
using Object = UnityEngine.Object;

namespace system.init
{
    public class ProgressLoader
    {
        public readonly AVar<double> Progress;
        public readonly AVar<localization.L> Message;
        private ProgressPartType _current;
        /// <summary>
        /// Every type passed to IncProgress or MoveProgress must be a key here;
        /// ProgressPartType.Null is not one.
        /// </summary>
        public readonly Dictionary<ProgressPartType, double> ProgressParts = new Dictionary<ProgressPartType, double>()
        {
            {ProgressPartType.GetIndexer, 0.05},
            {ProgressPartType.DownloadIndexer, 0.05},
            {ProgressPartType.DownloadAssets, 0.50},
            {ProgressPartType.InitLib, 0.02},
            {ProgressPartType.SetLanguage, 0.02},
            {ProgressPartType.LoadAssets, 0.26},
            {ProgressPartType.UserInit, 0.10}
        };

        public ProgressLoader()
        {
            Progress = AVar<double>.New(0);
            Message = new AVar<localization.L>(
                localization.L.Fixed("hello"));
        }

        public void StageChangeTo(ProgressPartType type, ProgressPartType from = ProgressPartType.Null, bool incProgress = true)
        {
            // Finishing stage from adds its whole share, unless from is Null or incProgress is
            // false.
            if (from != ProgressPartType.Null && incProgress)
            {
                IncProgress(from);
            }
                
            GameInit.Instance.OnStateChanged(type, from);
        }

        public void CompleteStage(ProgressPartType type)
        {
        }

        public void IncProgress(ProgressPartType type, double slicePart = 1)
        {
            GameInit.Instance.OnStateChanged(type, ProgressPartType.Null);
            // For example, IncProgress(UserInit, 1.0 / 3) adds 0.10 / 3, about 0.033.
            IncProgress(slicePart * ProgressParts[type]);
        }
        
        private void IncProgress(double progress)
        {
            Progress.Set(Progress.Get() + progress);
        }

        public void MoveTotalProgress(ProgressPartType from, ProgressPartType to)
        {
            MoveProgress(from, to, 1);
        }

        public void MoveProgress(ProgressPartType from, ProgressPartType to, double percent)
        {
            // percent is capped at 1; for example, moving 0.4 of DownloadAssets (0.50) to
            // LoadAssets (0.26) leaves 0.30 and 0.46. Progress that was already added is not
            // changed.
            var slice = ProgressParts[from] * System.Math.Min(1, percent);
            ProgressParts[from] -= slice;
            ProgressParts[to] += slice;
        }
    }
}
