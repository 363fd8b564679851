/*
 * Takes one turret through its whole cycle in a single test: pick-up prompt, pick-up with E,
 * selection with 3, a blocked placement, then a successful placement with R. The gun, equipment
 * controller, display model, placement ghost, hint text and pickup all share the static
 * EquipmentCont.equipmentNumber and Gun.equipment. The test checks those values between steps, so
 * the steps must run in this order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J30: pick up equipment with E, select it with 3, see its model and hint, place the turret with R.
public class J30Equipment
{
    [Fact]
    public void PickUpSelectAndPlaceTheTurret()
    {
        Host.Reset();
        Armoury.primary = 1;
        Perks.gunDam = 1;
        CanvasCont.carryFuelCell = false;
        EquipmentCont.equipmentNumber = 0;
        EquipmentText.prompt = null;
        GameObject player = Host.Make("player", "Player");
        player.AddComponent<Collider>();
        // The gun stays inactive until every reference it uses is assigned.
        GameObject g = Host.Make("gun", active: false);
        g.AddComponent<AudioSource>();
        g.AddComponent<LineRenderer>();
        Gun gun = g.AddComponent<Gun>();
        gun.fireFrom = g.transform;
        gun.fpsCam = Host.Make<Camera>("cam");
        gun.scope = Host.Make<Camera>("scope");
        gun.flashLight = Host.Make<Light>("torch");
        gun.fuelCell = Host.Make("cell");
        // One particle system serves as stem, spark and electric shock.
        gun.stem = gun.spark = gun.electricShock = g.AddComponent<ParticleSystem>();
        g.SetActive(true);

        EquipmentCont cont = Host.Make<EquipmentCont>("equipment");
        // Index 2 of the names is Turret, matching the equipmentNumber 2 given to the model, the
        // ghost and the pickup.
        cont.equipmentNames = new List<string> { "None", "Shield", "Turret" };
        cont.e1 = Host.Make("shieldIcon");
        cont.e2 = Host.Make("turretIcon");
        EquipmentObject model = Host.Make<EquipmentObject>("model");
        model.equipmentNumber = 2;
        model.rends = new List<Renderer> { model.gameObject.AddComponent<Renderer>() };
        EquipmentObjectSpawner ghost = Host.Make<EquipmentObjectSpawner>("ghost");
        ghost.transform.position = new Vector3(1, 0, 2);
        ghost.equipmentNumber = 2;
        Renderer ghostRend = ghost.gameObject.AddComponent<Renderer>();
        ghost.rends = new List<Renderer> { ghostRend };
        ghost.objectToSpawn = Host.Make("turret", "Turret");
        // The spawn template sits under an inactive parent. FindGameObjectWithTag only returns
        // active objects, so the only Turret found later is the placed copy.
        ghost.objectToSpawn.transform.parent = Host.Make("prefabs", active: false).transform;
        Text hint = Host.Make<EquipmentText>("hint").gameObject.AddComponent<Text>();
        EquipmentPickup pickup = Host.Make<EquipmentPickup>("pickup");
        pickup.equipmentName = "Turret";
        pickup.equipmentNumber = 2;
        pickup.canvas = Host.Make("prompt");
        pickup.text = pickup.canvas.AddComponent<Text>();

        Host.Touch(pickup.gameObject.AddComponent<Collider>(), player.GetComponent<Collider>());
        Host.Frame();
        Assert.True(pickup.canvas.activeSelf);
        Assert.Equal("(E) Pick Up Turret", pickup.text.text);
        Host.Press(KeyCode.E);
        Host.Frames(2);
        // A destroyed Unity object converts to false, so this checks that E destroyed the pickup.
        Assert.False(pickup);
        Assert.Equal(2, EquipmentCont.equipmentNumber);
        Assert.True(cont.e2.activeSelf);
        Assert.False(cont.e1.activeSelf || model.rends[0].enabled);

        Host.Press(KeyCode.Alpha3);
        Host.Frames(2);
        Assert.True(Gun.equipment);
        // Selecting the equipment turns Gun.equipment on, sets Armoury.gun to 0 and shows the
        // model and ghost.
        Assert.Equal(0, Armoury.gun);
        Assert.True(model.rends[0].enabled && ghostRend.enabled);
        Assert.Equal("(R) Assemble Turret", hint.text);

        GameObject wall = Host.Make("wall", "Wall");
        Host.Touch(ghost.gameObject.AddComponent<Collider>(), wall.AddComponent<Collider>());
        Host.Frame();
        Host.Press(KeyCode.R);
        Host.Frame();
        // While the ghost touches a Wall, R tints it red at alpha 65 and spawns nothing, and the
        // equipment stays selected.
        Assert.Equal(new Color32(255, 0, 0, 65), (Color32)ghostRend.material.color);
        Assert.Null(GameObject.FindGameObjectWithTag("Turret"));
        Assert.True(Gun.equipment);

        Host.Part(ghost.GetComponent<Collider>(), wall.GetComponent<Collider>());
        // After the contact ends and one second passes, R turns the ghost green and places a
        // turret at (1, 0, 2). It also clears equipmentNumber and Gun.equipment and hides the
        // ghost. The model's renderer turns off one frame later.
        Host.Run(1f);
        Host.Press(KeyCode.R);
        Host.Frame();
        Assert.Equal(new Color32(0, 255, 0, 65), (Color32)ghostRend.material.color);
        Assert.Equal(new Vector3(1, 0, 2), GameObject.FindGameObjectWithTag("Turret").transform.position);
        Assert.Equal(0, EquipmentCont.equipmentNumber);
        Assert.False(Gun.equipment);
        Assert.False(ghostRend.enabled);
        Host.Frame();
        Assert.False(model.rends[0].enabled);
        Assert.Empty(Host.Errors);
    }
}
