/*
 * Runs the game from console lines. Each line holds an optional frame count and key names; the
 * engine is stepped that many frames with those keys held. Then each object's name, position and
 * heading are printed, along with the last frame's GUI labels. Build is the level builder the
 * engine calls on every load: it makes unplaced template objects, sets up that level's scripts on
 * them and places copies with Instantiate. Play ends when input runs out or level 6 is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.LevelBuilder = Build;
        Engine.Load(0);
        string line;
        while (Application.loadedLevel < 6 && (line = Console.ReadLine()) != null)
        {
            List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames = 1;
            // For example, "150 W" holds W for 150 frames. A count of zero or less runs no frames
            // and only prints the scene.
            if (int.TryParse(words.FirstOrDefault(), out int count))
            {
                frames = count;
                words.RemoveAt(0);
            }
            var keys = new List<KeyCode>();
            string unknown = null;
            foreach (string word in words)
            {
                // Names match case-insensitively. IsDefined rejects numbers outside the enum, such
                // as "7", which TryParse alone would accept.
                if (Enum.TryParse(word, true, out KeyCode key) && Enum.IsDefined(key))
                {
                    keys.Add(key);
                }
                else
                {
                    unknown = word;
                }
            }
            // A line with any unknown word runs no frames, and only the last such word is printed.
            if (unknown != null)
            {
                Console.WriteLine("Not a key: " + unknown);
                continue;
            }
            // A key counts as newly pressed only in the first frame of a line, and only if the
            // frame before did not hold it. Two presses of the same key therefore need a line
            // without that key between them.
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(keys.ToArray());
            }
            foreach (GameObject o in Engine.Scene)
            {
                Vector3 p = o.transform.position, up = o.transform.rotation * new Vector3(0, 1, 0);
                // Heading is the angle of the up vector, counterclockwise from +y: the turret
                // placed at -90 faces +x and prints -90. Adding 0 turns a rounded -0 into 0.
                Console.WriteLine($"{o.name} ({p.x:0.00}, {p.y:0.00}) heading {MathF.Round(MathF.Atan2(-up.x, up.y) * 180 / MathF.PI) + 0}");
            }
            foreach (string label in Engine.Labels)
            {
                Console.WriteLine(label);
            }
        }
    }

    public static void Build(int level)
    {
        Console.WriteLine("Level " + level);
        if (level > 5)
        {
            return;
        }

        // Templates made with new GameObject are not in Engine.Scene and get no frames; only the
        // copies made by Place play. The shot, unlike the bullet, has no Collider2D.
        GameObject shot = Projectile(new GameObject("Shot"), 10);
        GameObject bullet = Projectile(Prefab("Bullet", "Bullet"), 4);

        GameObject ship = Prefab("Ship", "Player");
        // The level indexes the type array, and level 5 reuses Controls5. The dynamic assignments
        // bind at run time, so each chosen type needs an accessible member of every name set here.
        dynamic controls = ship.AddComponent(new[] { typeof(Controls), typeof(Controls2), typeof(Controls3), typeof(Controls4), typeof(Controls5), typeof(Controls5) }[level]);
        controls.Speed = 5f;
        controls.SpeedR1 = -90f;
        controls.SpeedR2 = 90f;
        controls.Rotation228 = new Vector3(0, 0, 1);
        controls.direction = new Vector3(0, 1, 0);
        if (level >= 2)
        {
            controls.HyperAmmo = 3f;
            controls.VectorHyper = new Vector3(0, 3, 0);
        }
        BulletSpawner spawner = ship.AddComponent<BulletSpawner>();
        // Instantiate repoints fields holding the template or its transform to the copy, so each
        // placed ship fires from its own transform. Bullet228 still refers to the unplaced shot
        // template.
        spawner.Bulletspawner228 = ship.transform;
        spawner.Bullet228 = shot;
        spawner.ammo = 10;
        spawner.FireRate = 0.5f;
        spawner.FireBool = true;

        var turret = new GameObject("Turret");
        Turret gun = turret.AddComponent<Turret>();
        gun.BulletTurretSpawner = turret.transform;
        gun.Bullet228 = bullet;
        gun.FireRate = 1;
        TurretMoveBok sway = turret.AddComponent<TurretMoveBok>();
        sway.Vector228 = new Vector3(1, 0, 0);
        sway.Speed = 1;
        Turret_rotate swing = turret.AddComponent<Turret_rotate>();
        swing.Vector228 = new Vector3(0, 0, 1);
        swing.Speed = 4;

        GameObject enemy = Prefab("Enemy", "Bullet");
        EnemyMove move = enemy.AddComponent<EnemyMove>();
        move.EnemyMoving = new Vector3(0, 1, 0);
        move.EnemyRotation = new Vector3(0, 0, 90);
        move.SpeedEnemy = 1;

        GameObject rock = Prefab("Meteor", "Bullet");
        meteor drift = rock.AddComponent<meteor>();
        drift.VectorMeteor = new Vector3(-1, 0, 0);
        drift.SpeedMeteor = 0.5f;

        GameObject cosmonaut = Prefab("Cosmonaut", "Untagged");
        cosmonaut.AddComponent(new[] { typeof(Kosmonavt), typeof(Kosmonavt2), typeof(Kosmonavt3), typeof(Kosmonavt4), typeof(Kosmonavt5), typeof(Kosmonavt6) }[level]);

        Place(ship, 0, 0, 0);
        Place(turret, -8, 4, -90);
        Place(enemy, 5, 8, 0);
        Place(rock, 8, 2, 0);
        Place(cosmonaut, 0, 12, 0);
    }

    static GameObject Prefab(string name, string tag)
    {
        var prefab = new GameObject(name) { tag = tag };
        // Two of these collide once their centres are less than 1 apart, the sum of their radii.
        prefab.AddComponent<Collider2D>().radius = 0.5f;
        return prefab;
    }

    static GameObject Projectile(GameObject projectile, float speed)
    {
        Bullet flight = projectile.AddComponent<Bullet>();
        flight.Speed = speed;
        flight.Vector228 = new Vector3(0, 1, 0);
        flight.transform228 = projectile.transform;
        return projectile;
    }

    static void Place(GameObject prefab, float x, float y, float angle)
    {
        UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, angle));
    }
}
