/*
 * Stand-in for the VSA server's REST API, which cannot be had here: it answers the six calls that
 * VSAOrgCFieldToMach makes (sign-in, agent list, org read and update, machine custom field read and
 * update) from organisations, agents and their custom fields held in memory, loaded from a JSON
 * data file. It is not the product's server; it only lets the program's code run.
 * Start: mono VsaServer.exe <data.json> http://127.0.0.1:<port>/
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VsaServer
{
    /// <summary>
    /// Serves the sign-in, agent list, org and machine custom field calls from records deserialized
    /// out of the data file, answering on a background thread that takes one request at a time.
    /// Handle matches each call on its first five path segments and its method, and holds a lock on
    /// Data while it runs, so updates and reads do not overlap. Every call except the GET sign-in
    /// must carry a bearer token that SignIn has issued, and tokens live only in memory, so a
    /// client signs in again after a restart. PUTs update a field by name through SetField, or
    /// append it if the name is new. Answers come wrapped as Result, ResponseCode and Status,
    /// except the agent list, which also gives TotalRecords.
    /// </summary>
    public class Field
    {
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string FieldType { get; set; } = "string";
    }

    public class Org
    {
        public string OrgId { get; set; }
        public string OrgName { get; set; }
        public List<Field> CustomFields { get; set; } = new List<Field>();
    }

    public class Agent
    {
        public string AgentId { get; set; }
        public string AgentName { get; set; }
        public string OSType { get; set; }
        public string OSInfo { get; set; }
        public string OrgId { get; set; }
        public string MachineGroupId { get; set; }
        public string MachineGroup { get; set; }
        public string FirstCheckIn { get; set; }
        public List<Field> CustomFields { get; set; } = new List<Field>();
        // the agent list does not carry the machine's custom fields
        public bool ShouldSerializeCustomFields() => false;
    }

    public class VsaData
    {
        public string User { get; set; }
        public string Password { get; set; }
        public List<Org> Orgs { get; set; } = new List<Org>();
        public List<Agent> Agents { get; set; } = new List<Agent>();
    }

    public class Server
    {
        public VsaData Data { get; }
        readonly HashSet<string> tokens = new HashSet<string>();
        readonly HttpListener listener = new HttpListener();

        public Server(VsaData data)
        {
            Data = data;
        }

        static void Main(string[] args)
        {
            var server = new Server(JsonConvert.DeserializeObject<VsaData>(File.ReadAllText(args[0])));
            server.Start(args[1]);
            Console.WriteLine("VSA stand-in listening on " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    Handle(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimEnd('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            var body = new StreamReader(request.InputStream).ReadToEnd();
            int code;
            object answer;
            lock (Data)
            {
                var route = string.Join("/", path.Take(5));
                var auth = request.Headers["Authorization"] ?? "";
                if (route == "/api/v1.0/auth" && request.HttpMethod == "GET")
                    code = SignIn(auth, out answer);
                else if (!auth.StartsWith("Bearer ") || !tokens.Contains(auth.Substring(7)))
                    code = Answer(401, null, "Unauthorized", out answer);
                else if (route == "/api/v1.0/assetmgmt/agents" && path.Length == 5 && request.HttpMethod == "GET")
                    code = Agents(request.QueryString, out answer);
                else if (route == "/api/v1.0/system/orgs" && path.Length == 6)
                    code = OrgCall(path[5], request.HttpMethod, body, out answer);
                else if (route == "/api/v1.0/assetmgmt/assets" && path.Length >= 7 && path[6] == "customfields")
                    code = MachineFields(path[5], path.Length == 8 ? path[7] : null, request.HttpMethod, body, out answer);
                else
                    code = Answer(404, null, "no such call", out answer);
            }
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.StatusCode = code;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static int Answer(int code, object result, string error, out object answer)
        {
            answer = error == null
                ? (object)new { Result = result, ResponseCode = 0, Status = "OK" }
                : new { Result = result, ResponseCode = code, Status = "Error", Error = error };
            return code;
        }

        static string Sha256Hex(string value)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.ASCII.GetBytes(value)).Select(b => b.ToString("x2")));
        }

        int SignIn(string auth, out object answer)
        {
            var parts = new Dictionary<string, string>();
            try
            {
                var text = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring("Basic ".Length)));
                foreach (var pair in text.Split(','))
                {
                    var at = pair.IndexOf('=');
                    if (at > 0) parts[pair.Substring(0, at)] = pair.Substring(at + 1);
                }
            }
            catch (FormatException) { }
            catch (ArgumentOutOfRangeException) { }
            if (!parts.TryGetValue("user", out var user) || user != Data.User || !parts.TryGetValue("rand2", out var rand)
                || !parts.TryGetValue("pass2", out var pass2)
                || pass2 != Sha256Hex(Sha256Hex(Data.Password + Data.User) + rand))
                return Answer(400, null, "Invalid credentials", out answer);
            var token = Guid.NewGuid().ToString("N");
            tokens.Add(token);
            return Answer(200, new { Token = token, UserName = user }, null, out answer);
        }

        int Agents(System.Collections.Specialized.NameValueCollection query, out object answer)
        {
            IEnumerable<Agent> agents = Data.Agents;
            if (query["$orderby"] == "MachineGroup")
                agents = agents.OrderBy(a => a.MachineGroup, StringComparer.Ordinal);
            agents = agents.Skip(int.Parse(query["$skip"] ?? "0"));
            if (query["$top"] != null)
                agents = agents.Take(int.Parse(query["$top"]));
            answer = new { TotalRecords = Data.Agents.Count.ToString(), Result = agents.ToList(), ResponseCode = 0, Status = "OK" };
            return 200;
        }

        int OrgCall(string orgId, string method, string body, out object answer)
        {
            var org = Data.Orgs.FirstOrDefault(o => o.OrgId == orgId);
            if (org == null)
                return Answer(404, null, "Organization " + orgId + " not found", out answer);
            if (method == "PUT")
            {
                foreach (var field in JObject.Parse(body)["CustomFields"].ToObject<List<Field>>())
                {
                    SetField(org.CustomFields, field.FieldName, field.FieldValue);
                    Console.WriteLine("org " + org.OrgName + " (" + orgId + "): '" + field.FieldName + "' = '" + field.FieldValue + "'");
                }
            }
            return Answer(200, org, null, out answer);
        }

        int MachineFields(string agentId, string fieldName, string method, string body, out object answer)
        {
            var agent = Data.Agents.FirstOrDefault(a => a.AgentId == agentId);
            if (agent == null)
                return Answer(404, null, "Agent " + agentId + " not found", out answer);
            if (method == "PUT" && fieldName != null)
            {
                var value = (string)JArray.Parse(body).FirstOrDefault(p => (string)p["key"] == "FieldValue")?["value"];
                SetField(agent.CustomFields, fieldName, value);
                Console.WriteLine("agent " + agent.AgentName + " (" + agentId + "): '" + fieldName + "' = '" + value + "'");
                return Answer(200, true, null, out answer);
            }
            return Answer(200, agent.CustomFields, null, out answer);
        }

        static void SetField(List<Field> fields, string name, string value)
        {
            var field = fields.FirstOrDefault(f => f.FieldName == name);
            if (field == null)
                fields.Add(field = new Field { FieldName = name });
            field.FieldValue = value;
        }
    }
}
