using System;
using System.IO;
using FunDemo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// FunDemo's contact file: Helpers.writeValue and readValue as MainPanel and Actions use
    /// them for Contacts.txt.
    /// </summary>
    public class FunDemoTests
    {
        [Fact]
        public void WrittenTextReadsBackAndMissingFileReadsNull()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            Assert.Null(Helpers.readValue(file));
            try
            {
                string record = Guid.NewGuid() + "~Ada~1 Main St~~~555~~ada@example.com~note^";
                Helpers.writeValue(file, record);
                Assert.Equal(record, Helpers.readValue(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
