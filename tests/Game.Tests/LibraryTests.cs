// Libraries and data objects: ExtMethods, OBDEZA (QUtil, PathUtil, Json, Dumper), ThreadSafeStore,
// Easing and the server data objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ExtMethods;
using OBDEZA;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
    // The library as it joins: Dumper writes an object as pretty JSON (Json over LitJson), Json reads it back.
    [Fact]
    public void DumperWritesALeaderboardThatJsonReadsBack()
    {
        // One gang and one weekly reward are added while the daily list is left untouched, so the
        // read-back covers a filled list, an empty one and an unset one.
        var board = new LeaderBoard { name = "Weekly", Top1Percent = 5, TotalUserCount = 120 };
        board.ListGang.Add(new gangBO());
        board.WeeklyRewardLeaderBoard.Add(new LeaderboarRewardBO { position = 1, gold = 50, cash = 2.5 });
        // The persistent data folder is created first so Dumper has a directory to write
        // board.dump into.
        Directory.CreateDirectory(Application.persistentDataPath);
        string path = PathUtil.GetDocumentPath("board.dump");

        Dumper.Dump(board, path);

        string text = File.ReadAllText(path);
        // A newline in the file shows the dump is pretty-printed. Parsing it back must still give
        // the same values.
        Assert.Contains("\n", text);
        var back = Json.ToObj<LeaderBoard>(text);
        Assert.Equal("Weekly", back.name);
        Assert.Equal(5, back.Top1Percent);
        Assert.Equal(120, back.TotalUserCount);
        Assert.Single(back.ListGang);
        Assert.Equal(2.5, back.WeeklyRewardLeaderBoard[0].cash);
        // The untouched daily list comes back empty, while ArrListOfGangBO comes back null.
        Assert.Empty(back.dilyRewardLeaderBoard);
        Assert.Null(back.ArrListOfGangBO);
    }

    [Fact]
    public void JsonIsPrettyByDefaultRawOnRequestAndTheSharedWriterStartsAfresh()
    {
        var reply = new respons { Response = new Dictionary<string, string> { { "status", "ok" } } };
        // false asks for the compact form, so the exact string can be compared. The default form
        // is pretty and holds newlines.
        Assert.Equal("{\"Response\":{\"status\":\"ok\"}}", Json.ToStr(reply, false));
        Assert.Contains("\n", Json.ToStr(reply));
        // Serialising an empty request must show nothing of the earlier reply, so the shared
        // writer keeps no text from the last call.
        Assert.DoesNotContain("status", Json.ToStr(new request()));
    }

    // Server answers parse into the data objects; what the answer leaves out keeps the defaults their
    // comments state.
    [Fact]
    public void ServerAnswersParseIntoDataObjectsKeepingStatedDefaults()
    {
        // A nested answer fills ServerResponse.Response. A new FinalServerResponse already has an
        // empty, non-null dictionary there.
        var reply = Json.ToObj<FinalServerResponse>("{\"ServerResponse\":{\"Response\":{\"status\":\"1\"}}}");
        Assert.Equal("1", reply.ServerResponse.Response["status"]);
        Assert.Empty(new FinalServerResponse().ServerResponse.Response);

        // The non-generic overload takes the target type and returns object, hence the cast.
        // Fields absent from the JSON keep 0, "" or null.
        var app = (AppInfo)Json.ToObj("{\"latestBuildNumber\":7}", typeof(AppInfo));
        Assert.Equal(7, app.latestBuildNumber);
        Assert.Equal(0, app.appId);
        Assert.Equal("", app.marketURL);
        Assert.Null(app.isUpdateAvailable);
        Assert.Null(app.message);

        var news = Json.ToObj<LeaderBoardNewsBo>("{\"gold\":3}");
        Assert.Equal(3, news.gold);
        Assert.Null(news.news);
        // The absent date stays at DateTime.MinValue, the default value of a DateTime.
        Assert.Equal(DateTime.MinValue, news.datetime);

        var status = Json.ToObj<ResponseStatus>("{\"status\":\"ok\"}");
        Assert.Equal("ok", status.status);
        Assert.Empty(status.info);
        // A parsed ResponseStatus gets an empty info, and status on a new object is null. An empty
        // JSON object still gives request an empty call_params.
        Assert.Null(new ResponseStatus().status);
        Assert.Empty(Json.ToObj<request>("{}").call_params);
    }

    [Fact]
    public void CollectionExtensions()
    {
        var list = new List<int>();
        // Negative indexes count from the end: over 1, 2, 3, index -1 reads index 2 (value 3) and
        // -3 reads index 0 (value 1). Index 3 is past the end, so ExtGet logs the index and count
        // and throws.
        list.AddMany(1, 2, 3);
        Assert.Equal(3, list.ExtGet(-1));
        Assert.Equal(1, list.ExtGet(-3));
        Assert.Throws<ArgumentOutOfRangeException>(() => list.ExtGet(3));
        Assert.Contains(StandIn.Errors, e => e.message.Contains("ListExt.ExtGet: invalid idx: 3, count: 3"));
        // The static form takes a plain array.
        Assert.True(ListExt.Contains(new[] { "a", "b" }, "b"));
        Assert.False(ListExt.Contains(new[] { "a", "b" }, "c"));

        var dict = new Dictionary<string, string>();
        // TryGet returns null for a missing key. ForceGet stores the given default on its first
        // call, so a later call with "other" still returns "d". Called with no default, it stores
        // null under the key.
        Assert.Null(dict.TryGet("k"));
        Assert.Equal("d", dict.ForceGet("k", "d"));
        Assert.Equal("d", dict.ForceGet("k", "other"));
        Assert.Null(dict.ForceGet("n"));
        Assert.True(dict.ContainsKey("n"));

        // An empty BitArray passes IsAll for either value, since it has no bit that could fail.
        Assert.True(new BitArray(0).IsAll(false));
        Assert.True(new BitArray(3, true).IsAll(true));
        Assert.False(new BitArray(new[] { true, false }).IsAll(true));
    }

    [Fact]
    public void GameObjectExtensionsSetOnlyTheNamedFieldsInXYZOrder()
    {
        var go = new GameObject("Tank");
        go.transform.localPosition = new Vector3(1, 2, 3);
        // XZ takes two values in axis order: x becomes 0 and z becomes -0.5 while y keeps 2. NONE
        // changes nothing even when given a value.
        go.SetLocalPosition(GOExt.FIELD.XZ, 0f, -0.5f);
        Assert.Equal(new Vector3(0, 2, -0.5f), go.transform.localPosition);
        go.SetLocalPosition(GOExt.FIELD.NONE, 9f);
        Assert.Equal(new Vector3(0, 2, -0.5f), go.transform.localPosition);
        // Scale starts at (1, 1, 1); setting X alone makes x 0 and logs nothing.
        go.SetLocalScale(GOExt.FIELD.X, 0f);
        Assert.Equal(new Vector3(0, 1, 1), go.transform.localScale);
        Assert.Empty(StandIn.Errors);
        // YZ given three values uses the first two, giving (0, 2, 3), and logs the count mismatch
        // "3 != 2".
        go.SetLocalScale(GOExt.FIELD.YZ, 2f, 3f, 4f);
        Assert.Equal(new Vector3(0, 2, 3), go.transform.localScale);
        Assert.Contains(StandIn.Errors, e => e.message.Contains("param cnt not fit: 3 != 2"));

        // ForceGetComponent adds a BoxCollider once and returns that same one afterwards. Removing
        // a SphereCollider that is absent passes without error, and the box is gone after a frame.
        var box = go.ForceGetComponent<BoxCollider>();
        Assert.Same(box, go.ForceGetComponent<BoxCollider>());
        go.SilentDestroyComponent<BoxCollider>();
        go.SilentDestroyComponent<SphereCollider>();
        StandIn.Frame();
        Assert.Null(go.GetComponent<BoxCollider>());
    }

    [Fact]
    public void TransformSearchesByNameAndTag()
    {
        var root = new GameObject("Root");
        var a = new GameObject("A");
        a.transform.parent = root.transform;
        var b = new GameObject("B");
        b.transform.parent = a.transform;
        var outside = new GameObject("Outside");
        outside.tag = "Enemy";
        a.tag = "Enemy";

        // FindByName searches the transform itself and its descendants: Root finds B two levels
        // down and finds itself, while A cannot find its parent Root.
        Assert.Same(b.transform, root.transform.FindByName("B"));
        Assert.Same(root.transform, root.transform.FindByName("Root"));
        Assert.Null(a.transform.FindByName("Root"));
        // FindWithTag also checks the transform and its descendants. Outside is tagged but lies
        // outside the hierarchy, so B finds nothing.
        Assert.Same(a.transform, root.transform.FindWithTag("Enemy"));
        Assert.Same(a.transform, a.transform.FindWithTag("Enemy"));
        Assert.Null(b.transform.FindWithTag("Enemy"));
        // FindParentWithTag walks up from B to A. Root has no parent, so it returns null.
        Assert.Same(a.transform, b.transform.FindParentWithTag("Enemy"));
        Assert.Null(root.transform.FindParentWithTag("Enemy"));
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Two vectors count as equal when they lie within 1e-4 of each other.
        Assert.True((expected - actual).magnitude < 1e-4f, "expected " + expected + ", got " + actual);
    }

    // LookAt<first><second> aims the first axis along lookDir and turns the second towards refDir.
    [Fact]
    public void LookAtRotationsAimTheFirstAxisAndTurnTheSecondTowardsTheReference()
    {
        var axes = new Dictionary<char, Vector3> { { 'X', Vector3.right }, { 'Y', Vector3.up }, { 'Z', Vector3.forward } };
        Vector3 look = new Vector3(1, 2, 3), refDir = new Vector3(0, 1, -1);
        Vector3 lookN = look.normalized;
        // side is refDir with its part along look removed, then normalized. Worked example: lookN
        // = (1,2,3)/√14 and refDir·lookN = -1/√14, so side points along (0,1,-1) + (1,2,3)/14 =
        // (1/14, 16/14, -11/14).
        Vector3 side = (refDir - lookN * Vector3.Dot(refDir, lookN)).normalized;
        // Each method's name gives two axes by its first and second letters; the first axis must
        // land on lookN and the second on side.
        foreach (LookAtMtd mtd in Enum.GetValues(typeof(LookAtMtd)))
        {
            string name = mtd.ToString();
            Quaternion q = QUtil.LookAt(mtd, look, refDir);
            Near(lookN, q * axes[name[0]]);
            Near(side, q * axes[name[1]]);
        }
        // When refDir is parallel to lookDir there is no side to aim at. For LookAtZY(up, up) the
        // test expects the Y axis to end up on -forward.
        Near(-Vector3.forward, QUtil.LookAtZY(Vector3.up, Vector3.up) * Vector3.up);

        var tank = new GameObject("Tank").transform;
        tank.position = new Vector3(1, 0, 0);
        // The target minus the position is (0, 0, 5), so X turns to forward, and Z, turned towards
        // the given up, ends on up.
        tank.LookAtXZ(new Vector3(1, 0, 5), Vector3.up);
        Near(Vector3.forward, tank.right);
        Near(Vector3.up, tank.forward);
    }

    [Fact]
    public void PathsStripExtensionsAndUseForwardSlashes()
    {
        // StripExtension keeps the folders, Combine turns the backslash into a forward slash, and
        // GetDocumentPath joins the persistent data path and the name with "/".
        Assert.Equal("a/b", PathUtil.StripExtension("a/b.txt"));
        Assert.Equal("b", PathUtil.StripExtension("b.txt"));
        Assert.Equal("dir/sub/f.txt", PathUtil.Combine("dir\\sub", "f.txt"));
        Assert.Equal(Application.persistentDataPath + "/save.json", PathUtil.GetDocumentPath("save.json"));
    }

    [Fact]
    public void EasingGivesTheStatedValues()
    {
        // The arguments read as start 1, end 3, time 0.5 and duration 2, so t/d is 0.25. Linear
        // gives 1 + 2·0.25 = 1.5, EaseInQuad gives 1 + 2·0.25² = 1.125 and EaseOutQuad gives 1 +
        // 2·(1 - 0.75²) = 1.875. An undefined ease type gives 0.
        Assert.Equal(1.5f, Easing.changeValue(1, 3, 0.5f, 2, EaseType.Linear));
        Assert.Equal(1.125f, Easing.changeValue(1, 3, 0.5f, 2, EaseType.EaseInQuad));
        Assert.Equal(1.875f, Easing.changeValue(1, 3, 0.5f, 2, EaseType.EaseOutQuad));
        Assert.Equal(0f, Easing.changeValue(1, 3, 0.5f, 2, (EaseType)7));
        // Each axis is eased on its own: (1,1) to (3,5) at a quarter gives (1.5, 2). With t 4 and
        // d 2 the ratio is 2, so x and y reach 1 + 2·2 = 5. An axis whose start and end are equal
        // stays where it is.
        Assert.Equal(new Vector2(1.5f, 2f), Easing.changeVector2(new Vector2(1, 1), new Vector2(3, 5), 0.5f, 2, EaseType.Linear));
        Assert.Equal(new Vector3(5, 5, 0), Easing.changeVector3(new Vector3(1, 1, 0), new Vector3(3, 3, 0), 4f, 2, EaseType.Linear)); // t past d overshoots
        Assert.Equal(new Vector3(1.875f, 1, 1), Easing.changeVector3(new Vector3(1, 1, 1), new Vector3(3, 1, 1), 0.5f, 2, EaseType.EaseOutQuad));
    }

    // Newtonsoft's internal cache, reached through reflection.
    static object NewStore(Func<string, string> creator)
    {
        // The type is looked up by name in the assembly that holds GameState and closed over
        // string keys and values. Its constructor takes the creator function.
        Type t = typeof(GameState).Assembly.GetType("Newtonsoft.Json.Utilities.ThreadSafeStore`2").MakeGenericType(typeof(string), typeof(string));
        return Activator.CreateInstance(t, creator);
    }

    static string Get(object store, string key)
    {
        // Get is called through reflection, so any exception thrown inside arrives wrapped in
        // TargetInvocationException.
        return (string)store.GetType().GetMethod("Get").Invoke(store, new object[] { key });
    }

    [Fact]
    public void ThreadSafeStoreBuildsOnceKeepsTheFirstStoredValueAndCopiesOnWrite()
    {
        // The constructor refuses a null creator with an ArgumentNullException naming "creator".
        // Activator wraps that exception.
        var e = Assert.Throws<System.Reflection.TargetInvocationException>(() => NewStore(null));
        Assert.Equal("creator", Assert.IsType<ArgumentNullException>(e.InnerException).ParamName);

        // A second build for the same key finishes first (as another thread would): its value wins.
        object store = null;
        int calls = 0;
        // store is declared before the lambda so the creator can call back into it. The first
        // build (mine 1) calls Get for the same key, and that inner build (mine 2) stores "a2".
        // The outer build's "a1" then loses to the stored value. The repeat Get is served from the
        // store, so calls stays at 2.
        store = NewStore(k => { int mine = ++calls; if (mine == 1) Get(store, k); return k + mine; });
        Assert.Equal("a2", Get(store, "a"));
        Assert.Equal("a2", Get(store, "a"));
        Assert.Equal(2, calls);

        // Holds the current _store dictionary. After "b" is added by the third build ("b3"), the
        // held dictionary still has one entry while the field points to a new one with two, so
        // each write replaces the dictionary instead of changing it.
        var published = Field<Dictionary<string, string>>(store, "_store");
        Assert.Equal("b3", Get(store, "b"));
        Assert.Single(published);
        Assert.Equal(2, Field<Dictionary<string, string>>(store, "_store").Count);
    }
}
