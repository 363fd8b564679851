/*
 * Tests floor generation. Room prefabs are built under an inactive holder with exits, buttons,
 * doors and an extension maker; then a RandomMaster and an active start room are made, and the
 * host runs until the floor is ready. Part, Room and Exits build the pieces each RoomMaker and
 * PossibleExits reads. Checker makes a player that carries an agent and ShowGoldenPath. The facts
 * check the chain of rooms back from the end room, the nav mesh sources, walls and extensions, the
 * readiness flags, how an exit settles on either roll, and that a partial path fails the floor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// J37: rooms chain from a start room to an end room, then the path check marks the floor ready.
public class J37LevelGeneration
{
    static GameObject Part(string name, Transform parent, Vector3 at, string tag = "Untagged")
    {
        GameObject g = Host.Make(name, tag);
        g.transform.parent = parent;
        g.transform.localPosition = at;
        return g;
    }

    // A room as the inspector fills it; under the inactive holder it is a prefab.
    static RoomMaker Room(Transform holder, int number, string tag = "Room")
    {
        // The mesh and NavMeshSourceTag added below make every built room count as a nav mesh
        // source.
        GameObject g = Host.Make("room" + number, tag);
        g.transform.parent = holder;
        g.AddComponent<Renderer>();
        g.AddComponent<MeshFilter>().sharedMesh = new Mesh();
        g.AddComponent<NavMeshSourceTag>();
        RoomMaker r = g.AddComponent<RoomMaker>();
        r.roomNumber = number;
        r.rooms = new List<GameObject>();
        r.endRooms = new List<GameObject>();
        // The exit sits 10 units ahead of the room along z.
        r.exit = Part("exit", g.transform, new Vector3(0, 0, 10)).transform;
        r.exit.gameObject.AddComponent<Renderer>();
        r.button = Part("button", g.transform, Vector3.zero);
        return r;
    }

    static PossibleExits Exits(Transform holder, RoomMaker r)
    {
        PossibleExits pe = r.exit.gameObject.AddComponent<PossibleExits>();
        // The other exit is 5 units to the side of the main one; the wall to replace lives in the
        // prefab holder.
        pe.otherExit = Part("alt", r.transform, new Vector3(5, 0, 10));
        pe.wallToReplace = Part("wall", holder, Vector3.zero, "Wall");
        pe.otherWallisReady = true;
        return pe;
    }

    internal static ShowGoldenPath Checker()
    {
        // Made inactive and activated only after chambers is set, so its start-up finds a list
        // instead of null.
        GameObject p = Host.Make("player", active: false);
        p.AddComponent<NavMeshAgent>();
        ShowGoldenPath s = p.AddComponent<ShowGoldenPath>();
        s.chambers = new List<GameObject>();
        p.SetActive(true);
        return s;
    }

    [Fact]
    public void FloorBuildsToEndRoomAndPassesPathCheck()
    {
        Host.Reset();
        RandomMaster.level = 1;
        Difficulty.dif = 1;
        NextLevelCont.extraSelect = 0;
        NextLevelCont.length = 0;
        NavMeshSourceTag.m_Meshes.Clear();
        Transform holder = Host.Make("prefabs", active: false).transform;
        RoomMaker a = Room(holder, 1), b = Room(holder, 2), c = Room(holder, 3), end = Room(holder, 9, "End");
        // floorMin 5 keeps room 3 off this level-1 floor; the chain walk below asserts it never
        // appears.
        c.floorMin = 5;
        Exits(holder, a);
        Exits(holder, b);
        end.endRoomer = true;
        end.door = Part("door", end.transform, Vector3.zero);
        Part("winner", end.transform, Vector3.zero, "Winner").AddComponent<Renderer>();
        GameObject maker = Host.Make("maker");
        maker.transform.parent = holder;
        ExtensionMaker em = maker.AddComponent<ExtensionMaker>();
        em.extensions = new List<GameObject> { Part("ext", holder, Vector3.zero, "Ext") };
        em.stoppers = new List<GameObject> { Part("stop", holder, Vector3.zero, "Ext") };
        // Only room 2 has an extension point, so only copies of room 2 place an Ext-tagged piece.
        Part("point", b.transform, Vector3.zero).AddComponent<ExtensionPoint>().extensionMaker = maker;
        // Rooms 1 and 2 can follow each other or room 3 and can end in the end room; room 3 lists
        // no followers.
        a.rooms.AddRange(new[] { b.gameObject, c.gameObject });
        b.rooms.AddRange(new[] { a.gameObject, c.gameObject });
        a.endRooms.Add(end.gameObject);
        b.endRooms.Add(end.gameObject);

        Host.Make<RandomMaster>("master");
        RoomMaker start = Room(null, 0, "Start");
        start.rooms.AddRange(new[] { a.gameObject, b.gameObject, c.gameObject });
        start.endRooms.Add(end.gameObject);
        start.door = Part("door", start.transform, Vector3.zero);
        ShowGoldenPath check = Checker();
        // The crate with CheckRemove is expected to be disabled during the path check and enabled
        // again after it.
        NavMeshObstacle obs = Host.Make<NavMeshObstacle>("crate");
        obs.gameObject.AddComponent<CheckRemove>();

        Host.Run(8, 0.1f);
        Assert.Equal(1, RandomMaster.ready);
        Assert.True(RandomMaster.ended);
        Assert.Equal(-1, RandomMaster.rooms);
        Assert.False(PossibleExits.waitPlease);
        GameObject[] built = GameObject.FindGameObjectsWithTag("Room");
        // Seven rooms tagged Room are built between the start and the single end room.
        Assert.Equal(7, built.Length);
        Assert.Single(GameObject.FindGameObjectsWithTag("End"));
        RoomMaker room = GameObject.FindGameObjectWithTag("End").GetComponent<RoomMaker>();
        // Walks back through prev from the end room seven times. No step lands on room 3, no room
        // repeats its predecessor's number, and the walk stops at the start room.
        for (int i = 0; i < 7; i++)
        {
            RoomMaker before = room.prev.GetComponent<RoomMaker>();
            Assert.NotEqual(3, before.roomNumber);
            Assert.NotEqual(room.roomNumber, before.roomNumber);
            room = before;
        }
        Assert.Equal(start.gameObject, room.prev);
        Assert.False(start.door.activeSelf);
        var sources = new List<NavMeshBuildSource>();
        NavMeshSourceTag.Collect(ref sources);
        // Nine sources: the seven built rooms plus the start and end rooms, each carrying
        // NavMeshSourceTag.
        Assert.Equal(9, sources.Count);
        // Each room B placed an extension or a stopper; some exits walled their own spot.
        int bs = System.Array.FindAll(built, g => g.GetComponent<RoomMaker>().roomNumber == 2).Length;
        Assert.Equal(bs, GameObject.FindGameObjectsWithTag("Ext").Length);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Wall"));
        // Right after building, the path check is running, the crate is off and the floor is not
        // yet really ready.
        Assert.Equal(1, ShowGoldenPath.checker);
        Assert.False(obs.enabled);
        Assert.False(RandomMaster.reallyReady);

        // Five more seconds finish the check: the floor is really ready and not failed, the
        // checker is back to 0, the player is deactivated and the Winner object is gone.
        Host.Run(5, 0.1f);
        Assert.True(RandomMaster.reallyReady);
        Assert.False(RandomMaster.failed);
        Assert.Equal(0, ShowGoldenPath.checker);
        Assert.False(check.gameObject.activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag("Winner"));
        // Shortly after the check, the crate is enabled again.
        Host.Run(2.1f, 0.1f);
        Assert.True(obs.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ExitFinishesWithEitherRoll()
    {
        for (int chance = 0; chance < 2; chance++)
        {
            Host.Reset();
            Transform holder = Host.Make("prefabs", active: false).transform;
            RoomMaker r = Room(null, 1);
            PossibleExits pe = Exits(holder, r);
            // Too short for a physics step: Start rolls, and the roll is set before the first step.
            Host.Frame(0.01f);
            // Roll 0 keeps the exit in place and walls the other spot at (5, 0, 10). Roll 1 moves
            // the exit to (5, 0, 10) and walls (0, 0, 10).
            pe.chance = chance;
            Host.Run(1);
            Assert.True(pe.done);
            Assert.False(PossibleExits.waitPlease);
            Assert.Equal(new Vector3(chance * 5, 0, 10), pe.transform.position);
            Assert.Equal(new Vector3(5 - chance * 5, 0, 10), GameObject.FindGameObjectWithTag("Wall").transform.position);
        }
    }

    [Fact]
    public void PartialPathFailsAndNothingRunsBeforeReady()
    {
        Host.Reset();
        RandomMaster.reallyReady = false;
        RandomMaster.ready = 0;
        Host.Make<Renderer>("winner", "Winner");
        ShowGoldenPath check = Checker();
        // From here, every path query reports a partial path.
        Host.Paths((from, to) => NavMeshPathStatus.PathPartial);
        Host.Run(2, 0.1f);
        // While ready is 0, the checker picks no target.
        Assert.Null(check.target);
        RandomMaster.ready = 1;
        // Once ready, the partial path still lets the floor become really ready, but it marks it
        // failed and logs "woops".
        Host.Run(6, 0.1f);
        Assert.True(ShowGoldenPath.good);
        Assert.True(RandomMaster.reallyReady);
        Assert.True(RandomMaster.failed);
        Assert.Contains("woops", Debug.lines);
    }
}
