/*
 * Unit tests that call the program's classes directly, without starting a process: the
 * command-line parser, the parameter reader that fills ParamVars, and the validator for
 * organisation custom field values.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace VSAOrgCFieldToMach.Tests
{
    public class RuleTests
    {
        [Fact]
        public void CMDArgParser_TakesNamesValuesAndBareWords()
        {
            var parser = new CMDArgParser();
            // The first bare word, before any dash, becomes a key with no values; a bare word
            // after a name adds to that name's values, so monfilter gets both "lab" and "spare".
            parser.Parse(new[] { "prog.exe", "-url", "http://vsa", "-monfilter", "lab", "spare", "-help" });

            Assert.Empty(parser.Arguments["prog.exe"]);
            Assert.Equal(new[] { "http://vsa" }, parser.Arguments["url"]);
            Assert.Equal(new[] { "lab", "spare" }, parser.Arguments["monfilter"]);
            Assert.True(parser.Contains("help"));
            Assert.False(parser.Contains("user"));
        }

        [Fact]
        public void ParamSetOpt_SetsTheValuesInOrderAndMarksAMissingOptionalOne()
        {
            // ParamVars holds static state that ParamSetOpt fills, so it is reset before the call.
            ParamVars.paramBuilder = new ParamBuilder();
            ParamVars.paramGood = true;
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured so the printed lines can be checked, and is restored in
            // finally even if the call throws.
            Console.SetOut(output);
            try
            {
                ParamProcessor.ParamSetOpt(new[] { "prog.exe", "-url", " http://vsa ", "-user", "admin", "-password", "s3cret" });
            }
            finally
            {
                Console.SetOut(console);
            }

            // The spaces around the URL are trimmed; the fourth slot, monfilter, is absent and
            // reads "FAILED", yet paramGood stays true because it is optional.
            Assert.Equal(new[] { "http://vsa", "admin", "s3cret", "FAILED" },
                ParamVars.paramBuilder.LiveData.Select(p => p.returnedData));
            Assert.True(ParamVars.paramGood);
            Assert.Contains("password: *************", output.ToString());
            Assert.DoesNotContain("s3cret", output.ToString());
            Assert.Contains("monfilter: FAILED TO GET ITEM, not required", output.ToString());
        }

        /// <summary>
        /// The schedule fields take free text but not "None"; the group fields take "group, value"
        /// pairs split by "|", where the value may be None; Antivirus takes Managed or Excluded in
        /// any case; Monitoring rejects "Yes"; the 3rd Party fields reject empty text and " - ".
        /// </summary>
        [Theory]
        [InlineData("Servers - Patch Schedule", "Sat 02:00", true)]
        [InlineData("Workstations - Patch Schedule", "thursday 9pm", true)]
        [InlineData("Servers - Patch Schedule", "None", false)]
        [InlineData("Groups - Servers Patch Schedule", "web, Fri 22:00|lab, None", true)]
        [InlineData("Groups - Workstations Patch Schedule", "lab, None", true)]
        [InlineData("Groups - Workstations Patch Schedule", "lab, later", false)]
        [InlineData("Antivirus", "Managed", true)]
        [InlineData("Antivirus", "excluded", true)]
        [InlineData("Monitoring", "None", true)]
        [InlineData("Monitoring", "Yes", false)]
        [InlineData("3rd Party Install Server", "srv01", true)]
        [InlineData("3rd Party Update WS", " - ", false)]
        [InlineData("3rd Party Install WS", "", false)]
        [InlineData("Unknown Field", "Managed", false)]
        public void FieldValidator_AcceptsOnlyEachFieldsForm(string field, string value, bool valid)
        {
            Assert.Equal(valid, OrgFieldProcessor.FieldValidator(field, value));
        }
    }
}
