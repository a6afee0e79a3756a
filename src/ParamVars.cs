/*
 * Shared parameter state: paramGood starts true and ParamProcessor sets it false when a check
 * fails.
 */
namespace VSAOrgCFieldToMach
{
    public class ParamVars
    {
        public static bool paramGood = true;
        public static ParamBuilder paramBuilder = new ParamBuilder();
    }
}
