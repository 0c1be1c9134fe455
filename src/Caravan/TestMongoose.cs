/*
 * Runs an embedded Mongoose web server from a Unity component. Start creates the server on port
 * 8080, serving a Web folder under the data path with Lua CGI handling, and hands a polling loop
 * to a server thread. The static running flag is shared between the two threads, and clearing it
 * in OnDisable stops the loop and destroys the server. Requests placed in the shared queue through
 * AddRequest are taken one per frame by Update and turned into a screenshot coroutine, which fills
 * the request's result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Caravan
{
	[AddComponentMenu("Caravan/Testing/Test Mongoose")]
	public class TestMongoose : MonoBehaviour
	{
		/// <summary>
		/// Static, so the server thread's Serve loop sees the value that Start sets and OnDisable
		/// clears.
		/// </summary>
		private static bool running = false;

		/// <summary>
		/// Logs the calling thread's id, then returns the names of the GameObjects that
		/// FindObjectsOfType finds, one name per line.
		/// </summary>
		private static string test() {
			Debug.Log("delegate thread: " + System.Threading.Thread.CurrentThread.ManagedThreadId);
			StringBuilder b = new StringBuilder();
			GameObject[] gos = UnityEngine.Object.FindObjectsOfType<GameObject>();
			foreach(GameObject go in gos) {
				b.Append(go.name);
				b.Append("\n");
			}
			return b.ToString();
		}

		public delegate string AsyncMethodCaller();
		private static AsyncMethodCaller caller = new AsyncMethodCaller(test);
        private static Queue<WebRequest> requests = new Queue<WebRequest>();

		/// <summary>
		/// In Mongoose's event API, returning MG_TRUE for MG_AUTH accepts the request without
		/// authentication, and returning MG_FALSE for MG_REQUEST leaves the request to the server's
		/// own file and CGI handling.
		/// </summary>
		private static int EventHandler(System.IntPtr conn_ptr, int ev) {
            MongooseConnection conn = (MongooseConnection)Marshal.PtrToStructure(conn_ptr, typeof(MongooseConnection));
            if (ev == MongooseEvents.MG_REQUEST) {
                return MongooseUtils.MG_FALSE;
            } else if (ev == MongooseEvents.MG_AUTH) {
                return MongooseUtils.MG_TRUE;
            } else {
                return MongooseUtils.MG_FALSE;
            }
        }

		private static IntPtr Serve(IntPtr server) {
            while (running) {
                // The 1000 ms poll timeout means the loop can take up to about a second to notice
                // that running has been cleared before it destroys the server.
                MonogooseBinding.PollServer(server, 1000);
            }
            MonogooseBinding.DestroyServer(ref server);
            return IntPtr.Zero;
        }

        private static WebRequest AddRequest(IntPtr connection, int ev) {
            WebRequest request = new WebRequest();
            request.connection = connection;
            request.ev = ev;
            // Locked because this runs off the main thread while Update dequeues under the same
            // lock.
            lock (requests) {
                requests.Enqueue(request);
            }
            return request;
        }

        // Use this for initialization
        private void Start() {
            Debug.Log("start thread: " + System.Threading.Thread.CurrentThread.ManagedThreadId);
			running = true;
			// The folder is Web under the data path, with an extra Editor level when running
			// inside the editor.
			string webContent = Application.dataPath + (Application.isEditor ? "/Editor/Web" : "/Web");
            IntPtr server = MonogooseBinding.CreateServer(webContent, "8080", new MongooseEventHandler(EventHandler));
            MonogooseBinding.SetOption(server, "cgi_interpreter", webContent + "/lua5.1.2/cgilua.cgi.exe");
            // Files ending in .lp or .cgi, and any path containing .lua, are passed to the CGI
            // interpreter set above.
            MonogooseBinding.SetOption(server, "cgi_pattern", "**.lp$|**.cgi$|**.lua");
            MonogooseBinding.SetOption(server, "index_files", "index.html,index.htm,index.cgi,index.lp");
            MonogooseBinding.StartThread(server, new MongooseThreadHandler(Serve));
        }

        private void OnDisable() {
            running = false;
        }

        private void Update() {
            lock (requests) {
                // At most one request is taken per frame, so a backlog drains one request per
                // frame.
                if (requests.Count > 0) {
                    WebRequest request = requests.Dequeue();
                    lock (request) {
                        StartCoroutine(TakeScreenShot(request));
                    }
                }
            }
        }

        private IEnumerator TakeScreenShot(WebRequest request) {
            // Waiting for the end of the frame lets ReadPixels read the finished frame.
            yield return new WaitForEndOfFrame();
            request.headers.Add(new MongooseHeader("Content-Type", "image/png"));
            Camera.main.targetTexture = RenderTexture.GetTemporary(Screen.width, Screen.height);
            Texture2D texture = new Texture2D(Screen.width, Screen.height);
            texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            RenderTexture.ReleaseTemporary(Camera.main.targetTexture);
            Camera.main.targetTexture = null;
            byte[] data = texture.EncodeToPNG();
            // Set last, so IsCompleted turns true only after the header and the PNG bytes are both
            // in place.
            request.result = data;
        }
	}
	
	class WebRequest 
	{
		public IntPtr connection;
		public int ev;
		public byte[] result;
		public List<MongooseHeader> headers = new List<MongooseHeader>();
		
		/// <summary>
		/// True once TakeScreenShot has stored the PNG data; a null result means the request is
		/// still pending.
		/// </summary>
		public bool IsCompleted {
			get { return result != null; }
		}
	}
}
