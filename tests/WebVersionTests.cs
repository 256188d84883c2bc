/*
 * Points the scene's update check at a local HttpListener and checks whether the update notice
 * shows. It also checks that the notice's buttons open the store and remove the notice.
 * WEB_BASE_URL is swapped for the test and restored afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class WebVersionTests
{
    /// <summary>
    /// A server answer of "2.0", with or without a trailing newline, counts as no new version. A
    /// null answer starts no server, so the request fails and the notice stays hidden.
    /// </summary>
    [Theory]
    [InlineData("2.1", true)]
    [InlineData("2.0", false)]
    [InlineData("2.0\n", false)]
    [InlineData(null, false)]
    public void TheNoticeShowsWhenTheServerHasAnotherVersion(string served, bool shown)
    {
        string before = Environment.GetEnvironmentVariable("WEB_BASE_URL");
        // HttpListener prefixes must end with "/", so the base URL ends with one.
        string baseUrl = "http://127.0.0.1:" + Play.FreePort() + "/";
        HttpListener server = new HttpListener();
        server.Prefixes.Add(baseUrl);
        if (served != null)
        {
            server.Start();
            // The server answers exactly one request. Any path other than the version file gets an
            // empty body.
            Task.Run(() =>
            {
                HttpListenerContext c = server.GetContext();
                byte[] body = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath == "/cccalculator/version.txt" ? served : "");
                c.Response.OutputStream.Write(body);
                c.Response.Close();
            });
        }
        // The variable is set before Play.Start so the new scene uses it. The finally block
        // restores the closed-port address from Play's module initializer for later tests.
        Environment.SetEnvironmentVariable("WEB_BASE_URL", baseUrl);
        try
        {
            Scene scene = Play.Start();
            scene.Frames(1);
            Assert.Equal(shown, scene.webVersion.image.activeSelf);
        }
        finally
        {
            Environment.SetEnvironmentVariable("WEB_BASE_URL", before);
            server.Close();
        }
    }

    [Fact]
    public void CloseRemovesTheNoticeAndUpdateOpensTheStore()
    {
        Scene scene = Play.Start();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Opening the store shows up only as console text, so the output is captured and always
        // restored.
        Console.SetOut(output);
        try
        {
            scene.webVersion.UpdateApp();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.cccalculator", output.ToString());

        scene.webVersion.CloseThis();
        // Destroy takes effect at the end of a frame, so the notice is gone only after this step.
        scene.Frames(1);
        Assert.Null(scene.canvas.transform.Find("WebVersion"));
    }
}
