// Stand-in for the Gift server: answers the app's login with a user and a remote config read from a JSON file.
using System;
using System.IO;
using System.Net;
using System.Text;
using LitJson;

namespace GiftServer
{
    /// <summary>
    /// Usage: GiftServer &lt;port&gt; [configFile]. Listens on http://127.0.0.1:&lt;port&gt;/ and answers
    /// POST /login. The config file (default login.json next to the program) maps each attribution
    /// status (the request's af_status) to {"user": {...}, "remote_config": {...}}; the file is read
    /// again for every request. Answer: {"code": 0, "message": "ok", "data": {"user": ..., "remote_config": ...}}
    /// with user.user_id made from the request's device_id; a status the file does not hold is
    /// refused with HTTP 404 and {"code": 404, "message": ...}.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: GiftServer <port> [configFile]");
                return 2;
            }
            string configFile = FindConfigFile(args.Length > 1 ? args[1] : "login.json");
            if (configFile == null)
            {
                Console.Error.WriteLine("config file not found: " + (args.Length > 1 ? args[1] : "login.json"));
                return 2;
            }

            string prefix = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("listening on " + prefix);

            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, configFile);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                    try { context.Response.Abort(); } catch (Exception) { }
                }
            }
            return 0;
        }

        static string FindConfigFile(string name)
        {
            if (File.Exists(name))
            {
                return Path.GetFullPath(name);
            }
            string besideProgram = Path.Combine(AppContext.BaseDirectory, name);
            return File.Exists(besideProgram) ? besideProgram : null;
        }

        static void Answer(HttpListenerContext context, string configFile)
        {
            HttpListenerRequest request = context.Request;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string line = request.HttpMethod + " " + request.Url.AbsolutePath + " " + body.Replace("\n", " ");

            if (request.HttpMethod != "POST" || request.Url.AbsolutePath.TrimEnd('/') != "/login")
            {
                Send(context, 404, Error(404, "unknown request " + request.HttpMethod + " " + request.Url.AbsolutePath), line + " -> 404");
                return;
            }

            JsonData input;
            try
            {
                input = JsonMapper.ToObject(body);
            }
            catch (Exception)
            {
                Send(context, 400, Error(400, "the login body is not JSON"), line + " -> 400");
                return;
            }
            string status = Text(input, "af_status");
            string deviceId = Text(input, "device_id");
            if (string.IsNullOrEmpty(status) || string.IsNullOrEmpty(deviceId))
            {
                Send(context, 400, Error(400, "af_status and device_id are required"), line + " -> 400");
                return;
            }

            JsonData logins = JsonMapper.ToObject(File.ReadAllText(configFile));
            if (!logins.IsObject || !logins.ContainsKey(status))
            {
                Send(context, 404, Error(404, "no login for status " + status), line + " -> 404");
                return;
            }

            JsonData login = logins[status];
            JsonData user = login["user"];
            user["user_id"] = "user_" + deviceId;
            JsonData data = new JsonData();
            data["user"] = user;
            data["remote_config"] = login["remote_config"];
            JsonData answer = new JsonData();
            answer["code"] = 0;
            answer["message"] = "ok";
            answer["data"] = data;

            JsonData switchers = login["remote_config"]["switchers_config"];
            string summary = " -> 200 user_id=" + Text(user, "user_id") + " ut=" + Text(user, "ut")
                + " first_signup_user=" + Text(user, "first_signup_user")
                + " special_home=" + Text(switchers, "special_home") + " start_spin=" + Text(switchers, "start_spin");
            Send(context, 200, answer.ToJson(), line + summary);
        }

        static string Error(int code, string message)
        {
            JsonData error = new JsonData();
            error["code"] = code;
            error["message"] = message;
            return error.ToJson();
        }

        static string Text(JsonData data, string key)
        {
            if (data == null || !data.IsObject || !data.ContainsKey(key) || data[key] == null)
            {
                return string.Empty;
            }
            return data[key].IsString ? (string)data[key] : data[key].ToJson();
        }

        static void Send(HttpListenerContext context, int statusCode, string json, string line)
        {
            Console.WriteLine(line);
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = statusCode;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }
    }
}
