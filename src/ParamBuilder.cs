/*
 * Holds the expected command-line parameters in the order they are added, with the value later
 * found for each.
 */
using System.Collections.Generic;

namespace VSAOrgCFieldToMach
{
    public class ParamBuilder
    {
        /// <summary>
        /// Insertion order matters: ParamSetVars and VSASetVars read entries by index.
        /// </summary>
        public List<ParamStruct> LiveData;

        public ParamBuilder()
        {
            LiveData = new List<ParamStruct>();
        }

        public class ParamStruct
        {
            public string pramName { get; set; }
            public string pramWarning { get; set; }
            public bool isrequired { get; set; }
            public bool shouldBeHidden { get; set; }
            /// <summary>
            /// Filled by ParamProcessor.ParamSetOpt with the trimmed first value, or "FAILED" when
            /// missing.
            /// </summary>
            public string returnedData { get; set; }
        }

        public void paramAdd(string pramNameNoDash,
            string pramWarningTextOnFail,
            bool isRequiredForRun = true, 
            bool shouldBeHiddenlikePassword = false)
        {
            ParamStruct tempHolder = new ParamStruct()
            {
                pramName = pramNameNoDash,
                pramWarning = pramWarningTextOnFail,
                isrequired = isRequiredForRun,
                shouldBeHidden = shouldBeHiddenlikePassword
            };

            LiveData.Add(tempHolder);
        }
    }
}
