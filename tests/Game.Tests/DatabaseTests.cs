// The shipped databases, checked by the game's own DBsCoherenceChecker (it runs only in the editor's debug build).
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DatabaseTests
{
    [Fact]
    public void ShippedDatabasesPassTheCoherenceCheck()
    {
        var log = new StringWriter();
        TextWriter standardOutput = Console.Out;
        Console.SetOut(log);
        Application.isEditor = true;
        Debug.isDebugBuild = true;
        try
        {
            new GameObject("DBsCoherenceChecker").AddComponent<DBsCoherenceChecker>();
        }
        finally
        {
            Application.isEditor = false;
            Debug.isDebugBuild = false;
            Console.SetOut(standardOutput);
        }

        Assert.DoesNotContain("Error", log.ToString());
    }
}
