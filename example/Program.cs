// Plays the host's part, as Unity and the scenes would: builds the objects, sets their Inspector
// fields, activates them and runs frames on the engine stand-in, printing what happens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//builds an object inactive, as a scene or prefab holds it
GameObject make(string name, float x = 0f, float y = 0f, string tag = "Untagged") {
    GameObject g = new GameObject(name) { tag = tag };
    // The object starts inactive because AddComponent runs Awake at once on an active object,
    // before the caller has set the Inspector fields; the later SetActive(true) runs Awake on
    // every component.
    g.SetActive(false);
    g.transform.position = new Vector3(x, y);
    return g;
}

//a prefab that removes itself after aliveTime
GameObject prefab(string name, float aliveTime) {
    // The tag is the prefab's name, so the log can count live copies by tag. The prefab itself
    // stays inactive, so its DestroyMe never gets Start and only the copies from Instantiate,
    // which the engine activates, remove themselves.
    GameObject g = make(name, 0f, 0f, name);
    g.AddComponent<Rigidbody2D>();
    g.AddComponent<DestroyMe>().aliveTime = aliveTime;
    return g;
}

Text text(string name, string value = "") {
    Text t = make(name).AddComponent<Text>();
    t.text = value;
    t.gameObject.SetActive(true);
    return t;
}

Slider slider(string name) {
    Slider s = make(name).AddComponent<Slider>();
    s.gameObject.SetActive(true);
    return s;
}

// A fixed seed gives Random.Range the same sequence on every run, so the printed output repeats.
UnityEngine.Random.InitState(1);

//Level select: PlayerLevel 1 leaves levels 1 and 2 open
SceneManager.LoadScene("LevelSelect");
// The saved level is set before the frame below, after which the buttons must already show open or
// locked.
PlayerPrefs.SetInt("PlayerLevel", 1);
levelSlctControl select = make("LevelSelect").AddComponent<levelSlctControl>();
// Range(2, 5) gives 2 to 6, so buttons[i] and labels[i] are level i + 2, in the order they are
// assigned to lvl2 to lvl6.
Button[] buttons = Enumerable.Range(2, 5).Select(n => make("lvl" + n).AddComponent<Button>()).ToArray();
Text[] labels = Enumerable.Range(2, 5).Select(n => text("label" + n, "Level " + n)).ToArray();
foreach (Button b in buttons) b.gameObject.SetActive(true);
(select.lvl2, select.lvl3, select.lvl4, select.lvl5, select.lvl6) = (buttons[0], buttons[1], buttons[2], buttons[3], buttons[4]);
(select.b1, select.l2, select.b2, select.l3, select.b3) = (labels[0], labels[1], labels[2], labels[3], labels[4]);
select.gameObject.SetActive(true);
// One frame runs Start on the newly active components and then Update.
Engine.Frame();
// By the rule in the tests (a level opens while level <= saved + 1), PlayerLevel 1 opens level 2
// and locks 3 to 6.
for (int i = 0; i < buttons.Length; i++) Console.WriteLine($"level {i + 2}: {(buttons[i].enabled ? "open" : "locked")} \"{labels[i].text}\"");

//Cutscene: Return steps once, the 10 s timer steps the rest, the third step loads Main
SceneManager.LoadScene("Cutscene");
Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
GameObject music = make("Music", 0f, 0f, "Music");
music.AddComponent<AudioSource>().Play();
music.AddComponent<MusicClass>();
music.SetActive(true);
CutSceneController cutscene = make("CutScene").AddComponent<CutSceneController>();
cutscene.text1 = text("text1").gameObject;
cutscene.text2 = text("text2").gameObject;
cutscene.text3 = text("text3").gameObject;
// text() leaves every text active, so the two later texts are hidden here and only text1 shows.
cutscene.text2.SetActive(false);
cutscene.text3.SetActive(false);
cutscene.gameObject.SetActive(true);
Engine.Frame();
// The tests expect the music to be stopped after the cutscene's first frame, so this prints False.
Console.WriteLine("music playing: " + music.GetComponent<AudioSource>().isPlaying);
// The key counts as down for the next Frame only, since Frame clears input at its end.
Input.Press(KeyCode.Return);
string shown = "";
// LoadScene renames the active scene, so the loop runs until the cutscene loads Main.
while (SceneManager.GetActiveScene().name == "Cutscene") {
    Engine.Frame();
    string now = new[] { cutscene.text1, cutscene.text2, cutscene.text3 }.First(t => t.activeSelf).name;
    // The assignment inside the string updates shown, so each change of text prints once with its
    // time.
    if (now != shown) Console.WriteLine($"{Time.time:0.00}s showing {shown = now}");
}
Console.WriteLine("scene " + SceneManager.GetActiveScene().name);

//Main: the player walks right into the cactus, the bat, the bird and the boss
GameObject explosion = prefab("Explosion", 0.5f);
// The cutscene's LoadScene emptied the object list, so everything built from here on belongs to
// Main.
GameObject needle = prefab("Needle", 3f);
GameObject blast = prefab("Blast", 2f);

GameObject player = make("Player", 0f, 0f, "Player");
player.AddComponent<Collider2D>();
playerHealth health = player.AddComponent<playerHealth>();
health.maxHealth = 100f;
health.healthSlider = slider("playerSlider");
player.SetActive(true);

GameControl gameControl = make("GameControl").AddComponent<GameControl>();
gameControl.scoreText = text("gameScore");
gameControl.gameObject.SetActive(true);
levelController level = make("LevelController").AddComponent<levelController>();
level.scoreText = text("levelScore");
level.gameObject.SetActive(true);

PauseMenu pause = make("PauseMenu").AddComponent<PauseMenu>();
pause.pauseUI = make("pauseUI");
pause.gameObject.SetActive(true);

// The camera starts 1 above the player, and the tests show that the camera's start is also its
// lowest x and y.
cameraController cam = make("Camera", 0f, 1f).AddComponent<cameraController>();
(cam.target, cam.smoothing, cam.highY) = (player.transform, 5f, 4f);
// The boundaries sit 9 to either side and move with the camera.
cam.leftBoundry = make("leftBoundry", -9f, 1f);
cam.rightBoundry = make("rightBoundry", 9f, 1f);
cam.gameObject.SetActive(true);

GameObject cloud = make("Cloud", 10f, 6f);
cloud.AddComponent<Rigidbody2D>();
cloudContorller drift = cloud.AddComponent<cloudContorller>();
(drift.speed, drift.lowX, drift.highX) = (2f, -10f, 30f);
// The cloud drifts left from x 10 at speed 2 and restarts at highX 30 once past lowX -10, keeping
// y 6.
cloud.SetActive(true);

GameObject cactus = make("Cactus", 20f, 0f);
cactus.AddComponent<AudioSource>();
cactusController shooter = cactus.AddComponent<cactusController>();
(shooter.projectile, shooter.fireRate) = (needle, 1f);
// The shoot points sit 0.5 to either side, and the volley leaves from the one on the player's
// side.
shooter.shootPointLeft = make("shootLeft", 19.5f, 0f).transform;
shooter.shootPointRight = make("shootRight", 20.5f, 0f).transform;
cactus.SetActive(true);

// The crate has 5 health, so one host hit kills it, and a Target kill scores on GameControl rather
// than on the level.
GameObject crate = make("Crate", 15f, 0f, "Target");
crate.AddComponent<enemyHealth>().maxHealth = 5f;
crate.SetActive(true);

GameObject bat = make("Bat", 35f, 3f, "Enemy");
bat.AddComponent<Rigidbody2D>();
bat.AddComponent<AudioSource>();
bat.AddComponent<Collider2D>();
batController flyer = bat.AddComponent<batController>();
(flyer.target, flyer.explosion, flyer.attackForce) = (player.transform, explosion, 4f);
enemyHealth batHealth = bat.AddComponent<enemyHealth>();
(batHealth.maxHealth, batHealth.explosion) = (20f, explosion);
bat.SetActive(true);

GameObject ground = make("Ground", 50f, -3f);
// Layer 8 matches groundLayer 1 << 8. A radius of 2.5 around (50, -3) reaches the groundCheck at
// (50, -0.6), which stays put because transforms have no parents here.
ground.layer = 8;
ground.AddComponent<Collider2D>().radius = 2.5f;
ground.SetActive(true);
GameObject bird = make("Bird", 50f, 0f, "Enemy");
bird.AddComponent<Rigidbody2D>().mass = 5000f;
bird.AddComponent<Animator>();
bird.AddComponent<AudioSource>();
bird.AddComponent<Collider2D>();
birdController hopper = bird.AddComponent<birdController>();
(hopper.target, hopper.blast, hopper.explosion, hopper.jumpSpeed, hopper.blastSpeed) = (player.transform, blast, explosion, 1f, 5f);
(hopper.groundLayer, hopper.groundCheck, hopper.gunTip) = (1 << 8, make("groundCheck", 50f, -0.6f).transform, make("gunTip", 49.5f, 0.3f).transform);
bird.AddComponent<enemyHealth>().maxHealth = 15f;
bird.SetActive(true);

GameObject boss = make("Boss", 62f, 2f, "Boss");
boss.AddComponent<Animator>();
bossHealth bossLife = boss.AddComponent<bossHealth>();
(bossLife.maxHealth, bossLife.healthSlider) = (20f, slider("bossSlider"));
boss.SetActive(true);
GameObject spike = make("Spike", 60f, 5f);
spike.AddComponent<Rigidbody2D>();
spike.AddComponent<Collider2D>();
bossSpikeController fall = spike.AddComponent<bossSpikeController>();
(fall.speed, fall.highY, fall.lowY, fall.explosion) = (4f, 5f, -1f, explosion);
// The spike falls at 4 a second from y 5 and restarts at highY once past lowY -1.
spike.SetActive(true);

//the game's player controller is not part of this code: the host walks the player and shoots
float start = Time.time;
// The loop ends early once the player is destroyed, because a destroyed object converts to false.
for (int frame = 1; player && frame <= 1500; frame++) {
    // Escape is pressed before the frame so that Update sees it. During frames 251 to 300
    // timeScale is 0, deltaTime is 0 and Time.time stands still.
    if (frame == 250 || frame == 300) Input.Press(KeyCode.Escape);
    // The player moves 0.06 a frame, 3 a second, on 1450 unpaused frames, so it covers at most 87
    // units.
    if (!PauseMenu.GameIsPaused) player.transform.position = player.transform.position + new Vector3(3f * 0.02f, 0f);
    // Every 50 frames the host deals 5 blast damage to active Enemy and Target objects within 5
    // units, and to the boss within 8.
    if (frame % 50 == 0) {
        foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("Target"))) {
            if (Vector3.Distance(e.transform.position, player.transform.position) < 5f) e.GetComponent<enemyHealth>().addDamage(5f, "blast");
        }
        if (boss && Vector3.Distance(boss.transform.position, player.transform.position) < 8f) bossLife.addDamage(5f);
    }
    Engine.Frame();
    // This prints paused True with timeScale 0 after frame 250, and False with 1 after frame 300.
    if (frame == 250 || frame == 300) Console.WriteLine($"Escape: paused {PauseMenu.GameIsPaused}, timeScale {Time.timeScale}");
    if (frame % 50 == 0 || !player) {
        // A destroyed object prints as gone.
        string where(GameObject g) => g ? $"({g.transform.position.x:0.0}, {g.transform.position.y:0.0})" : "gone";
        // The fields of a destroyed player can still be read here, so the line printed at death
        // still shows them.
        Console.WriteLine($"{Time.time - start:0}s player x {player.transform.position.x:0.0} health {health.healthSlider.value:0} | camera x {cam.transform.position.x:0.0} | cloud x {cloud.transform.position.x:0.0}"
            + $" | bat {where(bat)} bird {where(bird)} | needles {GameObject.FindGameObjectsWithTag("Needle").Length} | {gameControl.scoreText.text} {level.scoreText.text} | boss {bossLife.healthSlider.value:0}");
    }
}
Console.WriteLine(player ? "30 s passed" : "the player died");
// The pause tests expect LoadMenu to clear the pause flag and set timeScale back to 1.
pause.LoadMenu("LevelSelect");
Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}");
