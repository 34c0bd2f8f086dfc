using System;
using System.IO;
using Xunit;

// Debuger and the engine stand-in write to the one console and share static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class DebugerTests
    {
        [Fact]
        public void WritesNothingUntilEnableLogIsSet()
        {
            var old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                Debuger.EnableLog = false;
                Debuger.Log("hidden");
                Assert.Equal("", sw.ToString());
                Debuger.EnableLog = true;
                Debuger.Log("shown");
                Assert.Contains("shown", sw.ToString());
            }
            finally
            {
                Debuger.EnableLog = false;
                Console.SetOut(old);
            }
        }
    }
}
