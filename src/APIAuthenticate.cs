/*
 * Logs in to a VSA server and keeps the resulting bearer token in static APIAuthentVars fields
 * that later API calls read. VSASetVars copies url, user and password from the first three
 * ParamBuilder entries. VSAServerConnect passes them to VSAAuthent as server "1". VSAAuthent
 * builds a Hash from the credentials, sends it Base64-encoded as a Basic Authorization header to
 * /api/v1.0/auth, and deserializes the JSON reply into AuthRootObject. GetVSA1AgentList and
 * GetAgentCounts send vsaTokenAuth1 as their Authorization header, so authentication has to finish
 * before either runs.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

//VSA API process:
//1 - get tokens
//2 - get how many agents exist
//3 - how many pages is this amounting to?
//4 - ok start iteration through the pages to get data


namespace VSAOrgCFieldToMach
{
    public class APIAuthent
    {
        /// <summary>
        /// Reads entries by position, so it depends on url, user and password having been added as
        /// the first three LiveData entries and filled by ParamProcessor.ParamSetOpt.
        /// </summary>
        public static void VSASetVars()
        {
            CoreLib.LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            CoreLib.LogCOM("", "INFO");

            APIAuthentVars.vsaUrl1 = ParamVars.paramBuilder.LiveData[0].returnedData;
            APIAuthentVars.vsaUser1 = ParamVars.paramBuilder.LiveData[1].returnedData;
            APIAuthentVars.vsaPassword1 = ParamVars.paramBuilder.LiveData[2].returnedData;

            // Only the URL and user name are logged; the password stays out of the log.
            CoreLib.LogCOM(APIAuthentVars.vsaUrl1, "INFO");
            CoreLib.LogCOM(APIAuthentVars.vsaUser1, "INFO");
        }

        /// <summary>
        /// Authenticates server "1" only, so the vsaUrl2, vsaUser2 and vsaPassword2 fields are not
        /// used here and vsaTokenAuth2 is not set by this call.
        /// </summary>
        public static void VSAServerConnect()
        {
            CoreLib.LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            CoreLib.LogCOM("connecting to both servers to get tokens...", "VSA-API");
            //leaving the option to expand to 2 VSA 
            VSAAuthent(APIAuthentVars.vsaUrl1, APIAuthentVars.vsaUser1, APIAuthentVars.vsaPassword1, "1");
        }

        /// <summary>
        /// The constructor fills every property from one random number, so the covered hashes and
        /// RandomNumber of one instance belong together; each new instance draws a new number.
        /// </summary>
        public class Hash
        {
            public string RandomNumber { get; protected set; }
            public string RawSHA256Hash { get; protected set; }
            public string CoveredSHA256Hash { get; protected set; }
            public string RawSHA1Hash { get; protected set; }
            public string CoveredSHA1Hash { get; protected set; }

            public Hash(string UserName, string Password)
            {
                RandomNumber = GenerateRandomNumber(8);

                RawSHA256Hash = CalculateHash(Password, "SHA-256");
                CoveredSHA256Hash = CalculateHash(Password, UserName, "SHA-256");
                // Covered hash is hash(hex(hash(Password + UserName)) + RandomNumber): the first
                // call hashes password then user name, and the second hashes that lowercase hex
                // text followed by the random digits.
                CoveredSHA256Hash = CalculateHash(CoveredSHA256Hash, RandomNumber, "SHA-256");

                RawSHA1Hash = CalculateHash(Password, "SHA-1");
                CoveredSHA1Hash = CalculateHash(Password, UserName, "SHA-1");
                CoveredSHA1Hash = CalculateHash(CoveredSHA1Hash, RandomNumber, "SHA-1");
            }

            private string CalculateHash(string Value1, string Value2, string HashingAlgorithm)
            {
                return CalculateHash(Value1 + Value2, HashingAlgorithm);
            }

            /// <summary>
            /// Text is encoded as ASCII before hashing, so a non-ASCII character turns into '?' and
            /// changes the digest; the result is lowercase hex, two characters per byte (64 for
            /// SHA-256, 40 for SHA-1).
            /// </summary>
            private string CalculateHash(string Value, string HashingAlgorithm)
            {
                byte[] Results;
                string RetVal;

                if (HashingAlgorithm == "SHA-1")
                {
                    SHA1Managed SHA = new SHA1Managed();
                    Results = SHA.ComputeHash(System.Text.Encoding.ASCII.GetBytes(Value));
                }
                else if (HashingAlgorithm == "SHA-256")
                {
                    SHA256Managed SHA = new SHA256Managed();
                    Results = SHA.ComputeHash(System.Text.Encoding.ASCII.GetBytes(Value));
                }
                else
                {
                    throw new ApplicationException(string.Format("Unknow hashing algorithm: {0}",
                                                                 HashingAlgorithm));
                }

                RetVal = "";
                for (int i = 0; i < Results.Length; i++)
                {
                    RetVal = RetVal + Results[i].ToString("x2");
                }

                return RetVal;
            }

            /// <summary>
            /// Returns decimal digits with no zeros. The first numberOfDigits bytes of the nonzero
            /// buffer become their decimal text (1 to 255), the pieces are joined, every '0' is
            /// removed, and numberOfDigits characters are taken from the second character on. For
            /// 8: bytes 12,205,7,100,33,9,150,64 give "12205710033915064", then "1225713391564",
            /// then "22571339".
            /// </summary>
            private string GenerateRandomNumber(int numberOfDigits)
            {
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                byte[] randomBuffer = new byte[numberOfDigits * 2];
                rng.GetNonZeroBytes(randomBuffer);
                string sRandomData = "";
                for (int i = 0; i < numberOfDigits; ++i)
                {
                    sRandomData += randomBuffer[i].ToString();
                }
                sRandomData = sRandomData.Replace("0", "");
                return sRandomData.Substring(1, numberOfDigits);
            }
        }

        /// <summary>
        /// vsaServer is tested with Contains, "1" first, so any text holding a 1 writes the
        /// server-1 fields. A non-success status is logged and CoreLib.ExitAPP is called.
        /// </summary>
        public static void VSAAuthent(string vsaUrl, string vsaUser, string vsaPassword, string vsaServer)
        {
            CoreLib.LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            CoreLib.LogCOM("authenticating to VSA server #" + vsaServer + " " + vsaUrl + " ...", "INFO");

            string rawResultReadOut;

            //authention logic including token hashing
            Hash HashObj = new Hash(vsaUser, vsaPassword);
            // Payload keys: pass2 and pass1 are the covered SHA-256 and SHA-1 hashes, rpass2 and
            // rpass1 the raw ones, rand2 the random digits; the text becomes bytes with
            // Encoding.Default before Base64.
            string authenticationStr = Convert.ToBase64String(Encoding.Default.GetBytes(string.Format(
        "user={0},pass2={1},pass1={2},rpass2={3},rpass1={4},rand2={5}",
        vsaUser, HashObj.CoveredSHA256Hash, HashObj.CoveredSHA1Hash,
        HashObj.RawSHA256Hash, HashObj.RawSHA1Hash, HashObj.RandomNumber)));



            using (var client = new HttpClient())
            {
                CoreLib.LogCOM("VSA API Authentication ...", "VSA-API");

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authenticationStr);
                var response = client.GetAsync(new Uri(vsaUrl + "/api/v1.0/auth")).Result;

                //get the response back from the trip
                rawResultReadOut = response.StatusCode.ToString();
                CoreLib.LogCOM("StatusCode : " + (int)response.StatusCode + " " + rawResultReadOut, "RESULT");
                if(!response.IsSuccessStatusCode)
                {
                    CoreLib.LogCOM("bad authent request to " + vsaUrl + " halting process", "ERROR");
                    CoreLib.ExitAPP();
                }
                else
                {
                    var responseContent = response.Content.ReadAsStringAsync().Result;

                    //take the response - deserialize it and prepare to capture the result
                    AuthRootObject rootObject = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthRootObject>(responseContent);

                    //if the server request is for vsa1
                    if (vsaServer.Contains("1") == true)
                    {
                        // Only Result.Token is read from the reply; the "Bearer " form is the
                        // header value later requests send.
                        APIAuthentVars.vsaToken1 = rootObject.Result.Token;
                        APIAuthentVars.vsaTokenAuth1 = "Bearer " + APIAuthentVars.vsaToken1;
                    }
                    //if the server request is for vsa2
                    else if (vsaServer.Contains("2") == true)
                    {
                        APIAuthentVars.vsaToken2 = rootObject.Result.Token;
                        APIAuthentVars.vsaTokenAuth2 = "Bearer " + APIAuthentVars.vsaToken2;
                    }
                    //if the server request is how does this even happen
                    else
                    {
                        CoreLib.LogCOM("VSA server number not specified. ending operation", "ERROR");
                    }
                }
            }// end of using client
        }//end of authentication function
    } //wrapping up the api authenticate class

    public class AuthResult
    {
        public string TenantId { get; set; }
        public string Token { get; set; }
        public string UserName { get; set; }
        public string RoleId { get; set; }
        public string ScopeId { get; set; }
        public string AdminId { get; set; }
        public object MachineId { get; set; }
        public object MachineGroupName { get; set; }
        public string CultureInfo { get; set; }
        public string TimePref { get; set; }
        public string OffSetInMinutes { get; set; }
        public object Attributes { get; set; }
    }

    public class AuthRootObject
    {
        public AuthResult Result { get; set; }
        public string ResponseCode { get; set; }
        public string Status { get; set; }
        public string Error { get; set; }
    }
}///wrapping up the namespace
