// Stand-ins for the plug-ins the scripts use, and for UnityWebRequest:
// - A* Pathfinding (AIPath, Seeker, AIDestinationSetter): no graph search; AIPath steers straight at the target.
// - Joystick Pack (Joystick): its direction is what the host sets.
// - TapTap's anti-addiction kit (Plugins.AntiAddictionUIKit): it can verify no one, so it never admits (never answers 500).
// - UnityWebRequest.Get: a real HTTP GET, done before the coroutine that yields it resumes.
using System;
using System.Net.Http;
using UnityEngine;

namespace Pathfinding
{
    public sealed class Seeker : Behaviour
    {
    }

    public sealed class AIDestinationSetter : Behaviour
    {
        public Transform target;
    }

    /// <summary>While it, the Seeker and the AIDestinationSetter are enabled and a target is set, moves straight at the target at maxSpeed each fixed step.</summary>
    public sealed class AIPath : MonoBehaviour
    {
        public float maxSpeed = 1f;
        public Vector3 desiredVelocity { get; private set; }

        void FixedUpdate()
        {
            Seeker seeker = GetComponent<Seeker>();
            AIDestinationSetter setter = GetComponent<AIDestinationSetter>();
            desiredVelocity = Vector3.zero;
            if (seeker == null || !seeker.enabled || setter == null || !setter.enabled || setter.target == null) return;
            Vector3 to = setter.target.position - transform.position;
            to.z = 0;
            if (to.magnitude < 0.05f) return;
            desiredVelocity = to.normalized * maxSpeed;
            Vector3 step = Vector3.MoveTowards(transform.position, setter.target.position, maxSpeed * Time.deltaTime) - transform.position;
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            if (body != null && (body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) step.x = 0;
            if (body != null && (body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) step.y = 0;
            transform.position += step;
        }
    }
}

/// <summary>An on-screen stick: Horizontal and Vertical in -1..1, as the host sets them.</summary>
public class Joystick : MonoBehaviour
{
    public Vector2 input;
    public float Horizontal => input.x;
    public float Vertical => input.y;
    public Vector2 Direction => input;
}

namespace Plugins.AntiAddictionUIKit
{
    public class AntiAddictionCallbackData
    {
        public int code;
        public string extras;
    }

    public static class AntiAddictionUIKit
    {
        /// <summary>The answer when nobody could be verified: not 500, which would admit the player.</summary>
        public const int not_verified = 1000;
        static Action<AntiAddictionCallbackData> callback;

        public static void Init(string game_id, bool is_release_version, bool is_landscape, bool is_ios, Action<AntiAddictionCallbackData> on_callback, Action<string> on_exception)
        {
            callback = on_callback;
        }
        /// <summary>No verification service exists here: every login is answered "not verified".</summary>
        public static void Startup(bool use_tap_login, string user_identifier, string tap_access_token)
        {
            callback?.Invoke(new AntiAddictionCallbackData { code = not_verified, extras = "no anti-addiction service" });
        }
        public static void EnterGame() { }
        public static void LeaveGame() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly string url;
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (response.IsSuccessStatusCode) result = Result.Success;
                else { result = Result.ProtocolError; error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase; }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
    }
}
