using System;
using System.IO;
using System.Text.RegularExpressions;
using cn.norvenex.callnotify;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CallNotify.Tests
{
    // The device is the stand-in driver stubs/hbme: HBME_DEVICES sets how many devices it finds,
    // HBME_EVENTS names the file of the telephone line's events.
    public class CallNotifyTest
    {
        /// <summary>
        /// Shape of the time stamp the device reports, yyyy-MM-dd HH:mm:ss.
        /// </summary>
        const string Time = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d";

        /// <summary>
        /// The device is configured through process-wide environment variables, which is why the
        /// assembly turns off parallel tests. Each event is one line of "state line number",
        /// written to a fresh temporary file before the control is made.
        /// </summary>
        static cn.norvenex.callnotify.CallNotify Control(string devices, params string[] events)
        {
            Environment.SetEnvironmentVariable("HBME_DEVICES", devices);
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, events);
            Environment.SetEnvironmentVariable("HBME_EVENTS", file);
            return new cn.norvenex.callnotify.CallNotify();
        }

        [Fact]
        public void CheckDeviceFindsTheDeviceOrAnswersNone()
        {
            using (cn.norvenex.callnotify.CallNotify control = Control("1"))
            {
                Assert.Equal(1, control.CheckDevice());
            }
            using (cn.norvenex.callnotify.CallNotify control = Control("0"))
            {
                Assert.Equal(-1, control.CheckDevice());
            }
            // a device whose port is busy is opened again by the next call, once the port is free
            using (cn.norvenex.callnotify.CallNotify control = Control("1", "5 1"))
            {
                // With the port busy, CheckDevice still answers 1 and the control stays unopened.
                // The poll then returns the device's -1 state instead of the queued event.
                Environment.SetEnvironmentVariable("HBME_BUSY", "1");
                Assert.Equal(1, control.CheckDevice());
                Assert.Equal("-1&", control.GetCallInfo());
                Environment.SetEnvironmentVariable("HBME_BUSY", null);
                // Once the port is free, the poll reopens the device first and reads the queued "5
                // 1" event.
                Assert.Equal("5&", control.GetCallInfo());
            }
        }

        [Fact]
        public void GetCallInfoTellsEachEventOfTheLineOnce()
        {
            using (cn.norvenex.callnotify.CallNotify control = Control("1",
                "1 3 13800138000", "5 3", "12 3 13800138000", "13 2 88886666", "7 1"))
            {
                Assert.Matches("^1&3\\$13800138000\\$" + Time + "$", control.GetCallInfo());
                Assert.Equal("5&", control.GetCallInfo());
                Assert.Matches("^12&3\\$13800138000\\$" + Time + "$", control.GetCallInfo());
                Assert.Matches("^13&2\\$88886666\\$" + Time + "$", control.GetCallInfo());
                Assert.Equal("7&", control.GetCallInfo());
                // All queued events have been read, so the poll reports state 0.
                Assert.Equal("0&", control.GetCallInfo());
            }
        }

        [Fact]
        public void DialAndHangUpAreEventsAndHangingUpClosesTheDevice()
        {
            using (cn.norvenex.callnotify.CallNotify control = Control("1", "1 2 02088886666"))
            {
                control.Dial(1, "13912345678", 5);
                // Only the first size characters are dialled: 5 of 13912345678 gives 13912.
                Assert.Matches("^2&1\\$13912\\$" + Time + "$", control.GetCallInfo());
                control.SoftPutDown(1);
                Assert.Equal("4&", control.GetCallInfo());
                // the device was closed: the next call opens it again, and the line's call comes through
                Assert.Matches("^1&2\\$02088886666\\$", control.GetCallInfo());
            }
        }

        [Fact]
        public void RecordsALineIntoAWaveFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
            using (cn.norvenex.callnotify.CallNotify control = Control("1"))
            {
                Assert.Equal(1, control.StartRecord(1, file));
                control.PauseRecord(1);
                control.ResumeRecord(1);
                control.StopRecord(1);
                // A wave file begins with the four characters RIFF.
                Assert.Equal("RIFF", new string(new BinaryReader(File.OpenRead(file)).ReadChars(4)));
                // A path inside a file can't be created, so StartRecord answers 0.
                Assert.Equal(0, control.StartRecord(1, Path.Combine(file, "no-such-folder", "x.wav")));
            }
        }

        [Fact]
        public void ItsHostGoesOnAfterALineThatFails()
        {
            Environment.SetEnvironmentVariable("HBME_DEVICES", "1");
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter printed = new StringWriter();
            try
            {
                Console.SetIn(new StringReader("Dial x 13912345678 11\nCheckDevice\n"));
                Console.SetOut(printed);
                // The host loads the control from its assembly and type name, then runs one
                // command per input line.
                ControlHost.Program.Main(new[] { typeof(cn.norvenex.callnotify.CallNotify).Assembly.Location, typeof(cn.norvenex.callnotify.CallNotify).FullName });
            }
            finally
            {
                // Restored in finally, so later tests don't write into this reader and writer even
                // if Main throws.
                Console.SetIn(input);
                Console.SetOut(output);
            }
            // The line with a non-numeric line argument still prints its own result line, and the
            // host goes on to the next command.
            Assert.StartsWith("Dial x 13912345678 11: ", printed.ToString());
            Assert.EndsWith("CheckDevice = 1", printed.ToString().Trim());
        }

        [Fact]
        public void IsSafeToScript()
        {
            int supported, enabled;
            using (cn.norvenex.callnotify.CallNotify control = Control("1"))
            {
                ((IObjectSafety)control).GetInterfacceSafyOptions(0, out supported, out enabled);
            }
            // safe for the page's script, and claims no option that it doesn't support
            Assert.Equal(1, supported);
            Assert.Equal(1, enabled);
        }
    }
}
