using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

//VSA API process:
//1 - get tokens
//2 - get how many agents exist
//3 - how many pages is this amounting to?
//4 - ok start iteration through the pages to get data


namespace VSAOrgCFieldToMach
{
    public class APIAuthentVars
    {
        public static string vsaUrl1;
        public static string vsaUser1;
        public static string vsaPassword1;

        public static string vsaUrl2;
        public static string vsaUser2;
        public static string vsaPassword2;

        public static string vsaToken1; 
        public static string vsaTokenAuth1;

        public static string vsaToken2;
        public static string vsaTokenAuth2;

    }
}
