/*
 * Runs a coroutine on the shared Toolbox runner and records when it ends. The constructor starts a
 * wrapper at once. The wrapper waits for the given coroutine, then sets IsFinished and raises
 * Finished.
 */
using UnityEngine;
using System.Collections;
using System;
namespace Assets.Entities
{
    public class LoadingProcess
    {
        public enum TypeOfProcess
        {
            Common,
            BundlesLoading,
        }

        public event Action Finished;
        public TypeOfProcess Type { get; private set; }
        public bool IsFinished { get; private set; }

        private Coroutine _coroutine;

        public LoadingProcess(IEnumerator coroutine, TypeOfProcess type = TypeOfProcess.Common)
        {
            Type = type;
            IsFinished = false;

            _coroutine = Toolbox.Instance.StartCoroutine(Execute(coroutine));
        }

        private IEnumerator Execute(IEnumerator coroutine)
        {
            // Yielding the inner coroutine's handle makes the wrapper resume only after that
            // coroutine completes.
            yield return Toolbox.Instance.StartCoroutine(coroutine);
            IsFinished = true;

            if (Finished != null)
                Finished.Invoke();
        }
    }
}
