// Stand-ins for the navigation mesh agent and the Unity Ads service. The ad service cannot show an
// ad here: a rewarded show answers Failed unless a test sets another result.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; set; }
        bool hasDestination;

        /// <summary>Every active, enabled agent stands on the plain's mesh.</summary>
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }

        public bool SetDestination(Vector3 target) { destination = target; hasDestination = true; return true; }

        /// <summary>Walks straight towards the destination over the ground plane at its speed.</summary>
        void Update()
        {
            if (!hasDestination) return;
            var to = destination - transform.position;
            to.y = 0;
            float step = speed * Time.deltaTime;
            if (to.magnitude < 1e-4f) return;
            transform.forward = to;
            transform.position += to.magnitude <= step ? to : to.normalized * step;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static string gameId { get { return ""; } }
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }

        /// <summary>What a rewarded show answers: Failed, since no ad can be shown here. Only a test's own code may set it.</summary>
        public static ShowResult TestResult = ShowResult.Failed;

        public static void Initialize(string gameId) { isInitialized = true; }

        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId) { }

        public static void Show(string placementId, ShowOptions showOptions) { showOptions.resultCallback?.Invoke(TestResult); }

        internal static void Reset() { isInitialized = false; TestResult = ShowResult.Failed; }
    }
}
