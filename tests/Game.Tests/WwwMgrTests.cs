/*
 * Serves a config file from a local server under the test's folder, maps a host name to it, and
 * checks that wwwMgr hands the file's text to a callback and, once the file is deleted, an empty
 * string; captured console output must show the default handler's log and a 404 but no exception.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class WwwMgrTests : TestEnv
{
    [Fact]
    public void ConfigComesFromTheMappedHostAndAFailureGivesEmptyText()
    {
        string strConfig = Path.Combine(strDir, "Unity3d", "Config", "config.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(strConfig));
        const string strJson = "{\"name\":\"Tom\",\"age\":12,\"money\":3.5}";
        File.WriteAllText(strConfig, strJson);
        string strHosts = WWW.strHosts, strGot = null;
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log); // Debug writes here: the default handler's log and any exception
        using (ConfigServer server = new ConfigServer(strDir))
            try
            {
                // The mapping points the host at the server's port; finally restores the old
                // mapping and the console.
                WWW.strHosts = "www.gamehost.example=127.0.0.1:" + server.iPort;
                new GameObject("wwwMgr").AddComponent<wwwMgr>();
                EngineLoop.RunFrames(1);
                wwwMgr.ins.loadConfig(s => strGot = s);
                // With no callback the default handler runs, whose log is checked after the block.
                wwwMgr.ins.loadConfig();
                EngineLoop.RunFrames(2);
                Assert.Equal(strJson, strGot);

                File.Delete(strConfig);
                wwwMgr.ins.loadConfig(s => strGot = s);
                EngineLoop.RunFrames(2);
                Assert.Equal("", strGot);
            }
            finally { Console.SetOut(stdout); WWW.strHosts = strHosts; }
        Assert.Contains(strJson, log.ToString()); // the default handler ran
        Assert.Contains("404", log.ToString());
        Assert.DoesNotContain("Exception:", log.ToString());
    }
}
