/*
 * Tests the AMF3 codec in two ways: by running the Main of the demo types Program and Program2 and
 * searching their console output, and by calling AMF3.Decode and AMF3.Encode directly with
 * malformed input and with a string split across chunks. The assembly attribute below turns off
 * parallel tests because RunMain swaps Console.Out, which is shared by the whole process, and a
 * test running at the same time would write into the wrong writer.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class Amf3Tests
    {
        static string RunMain(string program)
        {
            // program names a type in the same assembly as AMF3, and its Main must be static and
            // non-public, with no parameters, since Invoke passes no arguments.
            MethodInfo main = typeof(AMF3).Assembly.GetType(program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                main.Invoke(null, null);
            }
            finally
            {
                // Restoring Console.Out in finally means that if Main throws, later output does
                // not keep going into this test's StringWriter.
                Console.SetOut(old);
            }
            return sw.ToString();
        }

        [Fact]
        public void DemoRoundTripsBlobNestedListAndSelfReference()
        {
            string output = RunMain("Program");

            Assert.Contains("i1 = 123456", output);
            Assert.Contains("i2 = -123", output);
            Assert.Contains("s1 = Hello!", output);
            Assert.Contains("s2 = [NULL]", output);
            Assert.Contains("b1 = 4", output);
            Assert.Contains("b2 = -1", output);
            Assert.Contains("Self: True", output);
            Assert.Contains("\"list\": [undefined, false, true, 123456, -123.456, \"Hello!\", <01-02-03-04>, [...]]", output);
        }

        [Fact]
        public void SelfTestDecodesTheFixedVectorAndSurvivesTheStressRun()
        {
            string output = RunMain("Program2");

            Assert.DoesNotContain("Exception", output);
            Assert.Contains("Processed", output);
            Assert.Contains("90...100", output);
        }

        [Fact]
        public void DecodeRejectsBadInput()
        {
            int size;
            Assert.Throws<ArgumentNullException>(() => AMF3.Decode(null, 0, out size));
            Assert.Throws<ArgumentOutOfRangeException>(() => AMF3.Decode(new byte[] { 0x01 }, 2));
            // 0x0A is the AMF3 object marker. In the header 0x01, the low bit is 1, so it is not
            // an object reference, and the next bit is 0, so it is a traits reference with index
            // 0, which no traits read so far can satisfy.
            FormatException e = Assert.Throws<FormatException>(() => AMF3.Decode(new byte[] { 0x0A, 0x01 }, 0, out size));
            Assert.Contains("Invalid class reference", e.Message);
            // 0x06 is the string marker and 0x09 is an inline length of 9 >> 1 = 4 bytes, but only
            // one byte follows, so the read runs past the end.
            Assert.Throws<FormatException>(() => AMF3.Decode(new byte[] { 0x06, 0x09, 0x41 }, 0, out size));
        }

        // strings are encoded in chunks of 42 chars: a surrogate pair at the chunk's end stays whole
        [Fact]
        public void StringWithASurrogatePairOnAChunkBoundaryRoundTrips()
        {
            // The first chunk covers indices 0..41, and index 41 holds the high surrogate, so a
            // split at exactly 42 would cut the emoji in two.
            string text = new string('a', 41) + "\U0001F600b";
            int size;
            byte[] bytes = AMF3.Encode(text);
            Assert.Equal(text, AMF3.Decode(bytes, 0, out size).String);
            // size is the number of bytes Decode consumed, so this shows the whole encoding was
            // read and nothing was left over.
            Assert.Equal(bytes.Length, size);
        }
    }
}
