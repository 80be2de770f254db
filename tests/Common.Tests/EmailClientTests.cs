/*
 * Tests EmailClient against a minimal SMTP server that the test runs on a loopback listener.
 * ReceiveOneMessage accepts one connection, answers each command and records the commands and
 * message lines until QUIT. AMessageIsSent checks that every recipient, the subject, the body and
 * the Base64 attachment reach that server. FailuresComeBackAsText checks which failures come back
 * as text and which throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Report e-mail over SMTP.
    /// </summary>
    public class EmailClientTests
    {
        /// <summary>
        /// Takes one message on 127.0.0.1 and returns the SMTP commands and message text it got.
        /// </summary>
        private static Task<String> ReceiveOneMessage(TcpListener listener)
        {
            // The server runs on the thread pool so that SendEmail can talk to it from the test
            // thread.
            return Task.Run(() =>
            {
                StringBuilder received = new StringBuilder();
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    // The greeting is sent first because an SMTP client waits for 220 before its
                    // first command.
                    writer.WriteLine("220 localhost ready");
                    String line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        received.AppendLine(line);
                        // After DATA, the server answers 354 and records message lines up to the
                        // lone "." line that ends the data. That line itself is not recorded.
                        if (line.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go on");
                            while ((line = reader.ReadLine()) != ".")
                            {
                                received.AppendLine(line);
                            }
                        }
                        // Every other command, and the end of data, gets 250. QUIT gets 221 and
                        // ends the loop.
                        writer.WriteLine(line.StartsWith("QUIT") ? "221 bye" : "250 OK");
                        if (line.StartsWith("QUIT"))
                        {
                            break;
                        }
                    }
                }
                return received.ToString();
            });
        }

        [Fact]
        public async Task AMessageIsSent()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Task<String> received = ReceiveOneMessage(listener);
                // The recipients are given as one comma-separated string. The asserts below expect
                // one RCPT TO for each address.
                EmailClient client = new EmailClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "a@example.org,b@example.org", "", "", "", "reports@example.org", "Weekly", false, false);
                Attachment attachment = new Attachment(new MemoryStream(Encoding.ASCII.GetBytes("id,state\n1,ok\n")), "report.csv");

                String result = client.SendEmail("Weekly report", "See the attached report.", false, new List<Attachment> { attachment });

                // An empty string is the success result; failures return text.
                Assert.Equal("", result);
                // WhenAny against a 10-second delay bounds the wait. If the server has not
                // finished, the delay task wins and the assert fails instead of hanging.
                Assert.Same(received, await Task.WhenAny(received, Task.Delay(10000)));
                String text = await received;
                Assert.Contains("RCPT TO:<a@example.org>", text);
                Assert.Contains("RCPT TO:<b@example.org>", text);
                Assert.Contains("Subject: Weekly report", text);
                Assert.Contains("See the attached report.", text);
                Assert.Contains("report.csv", text);
                // The attachment bytes are looked for in their Base64 form, which is how they
                // appear in the message text.
                Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("id,state\n1,ok\n")), text);
            }
            finally
            {
                // Stopping in finally frees the port even when an assert fails.
                listener.Stop();
            }
        }

        [Fact]
        public void FailuresComeBackAsText()
        {
            // Starting and then stopping a listener yields a port with nothing listening, so the
            // connection is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            EmailClient client = new EmailClient("127.0.0.1", port, "a@example.org", "", "", "", "reports@example.org", "Weekly", false, false);

            // A client made with the parameterless constructor returns this text instead of
            // sending.
            Assert.Equal("EmailClient not initialized", new EmailClient().SendEmail("body"));
            // A refused connection comes back as non-empty text, not as an exception.
            Assert.NotEqual("", client.SendEmail("body"));
            // This three-argument overload, called with true, is expected to throw instead of
            // returning text.
            Assert.ThrowsAny<Exception>(() => client.SendEmail("Weekly", "body", true));
        }
    }
}
