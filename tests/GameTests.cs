// One test a job of the game's scripts, run on the engine stand-in as example/ runs them, then the
// rules those jobs rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds objects as example/Program.cs does and drives Engine.Frame itself. The engine's
/// state is all static, which is why the assembly attribute runs the tests one at a time.
/// </summary>
public class GameTests {

    public GameTests() {

        // xUnit makes a new instance per test, so this runs before each one: LoadScene marks the
        // last test's objects destroyed and empties the list. timeScale and the pause flag are
        // static and are reset here. Time.time, PlayerPrefs and the Random seed are not reset, so
        // tests measure time from their own start.
        SceneManager.LoadScene("Test");
        Time.timeScale = 1f;
        PauseMenu.GameIsPaused = false;
    }

    //an inactive object, as the host builds it before setting fields
    static GameObject make(string name, float x = 0f, float y = 0f, string tag = "Untagged") {

        GameObject g = new GameObject(name) { tag = tag };
        g.SetActive(false);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static void run(float seconds) {

        // Frames are 0.02 s long, so run(9.8f) is 490 frames and run(0.3f) is 15.
        for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Engine.Frame();
    }

    static playerHealth makePlayer(float x, float y, float maxHealth = 100f) {

        GameObject g = make("Player", x, y, "Player");
        g.AddComponent<Collider2D>();
        playerHealth p = g.AddComponent<playerHealth>();
        (p.maxHealth, p.healthSlider) = (maxHealth, make("Slider").AddComponent<Slider>());
        // The slider's maxValue stays 1 until playerHealth.Start, so tests run a frame before
        // damage is read off it.
        g.SetActive(true);
        return p;
    }

    static (Text game, Text level) makeScores() {

        GameControl game = make("GameControl").AddComponent<GameControl>();
        levelController level = make("LevelController").AddComponent<levelController>();
        (game.scoreText, level.scoreText) = (make("gameScore").AddComponent<Text>(), make("levelScore").AddComponent<Text>());
        // There are two objects because the engine finds levelController's own Awake by name, and
        // that Awake sets only levelController.instance. GameControl.instance comes from the
        // GameControl object alone.
        game.gameObject.SetActive(true);
        level.gameObject.SetActive(true);
        return (game.scoreText, level.scoreText);
    }

    static int count(string tag) {

        // Only active objects are counted, so an inactive prefab carrying the same tag is left
        // out.
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }

    [Fact]
    public void cutsceneStopsMusicStepsOnReturnAndEvery10sThenLoadsMain() {

        GameObject music = make("Music", tag: "Music");
        AudioSource song = music.AddComponent<AudioSource>();
        music.AddComponent<MusicClass>();
        music.SetActive(true);
        song.Play();
        CutSceneController cut = make("CutScene").AddComponent<CutSceneController>();
        (cut.text1, cut.text2, cut.text3) = (make("text1"), make("text2"), make("text3"));
        cut.text1.SetActive(true);
        cut.gameObject.SetActive(true);
        // The first frame runs Start, and the music must be stopped by the end of it.
        Engine.Frame();
        Assert.False(song.isPlaying);

        Input.Press(KeyCode.Return);
        // Return is down for this frame only, and it must step from text1 to text2.
        Engine.Frame();
        Assert.False(cut.text1.activeSelf);
        Assert.True(cut.text2.activeSelf);

        // After 490 frames and then 15, the next step must fall between 9.8 s and 10.1 s after the
        // Return frame, and a further 10.1 s must load Main.
        run(9.8f);
        Assert.False(cut.text3.activeSelf);
        run(0.3f);
        Assert.True(cut.text3.activeSelf);
        Assert.False(cut.text2.activeSelf);

        run(10.1f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void pauseMenuPausesResumesAndLoadMenuLeavesNoFreeze() {

        PauseMenu menu = make("PauseMenu").AddComponent<PauseMenu>();
        menu.pauseUI = make("pauseUI");
        menu.gameObject.SetActive(true);

        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(menu.pauseUI.activeSelf && PauseMenu.GameIsPaused);
        Assert.Equal(0f, Time.timeScale);

        // With timeScale 0 this frame has deltaTime 0, so physics is skipped and Time.time stands
        // still. Update still runs and reads Escape.
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(menu.pauseUI.activeSelf || PauseMenu.GameIsPaused);
        Assert.Equal(1f, Time.timeScale);

        // Pausing again before LoadMenu checks that leaving the scene resets both the flag and
        // timeScale.
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        menu.LoadMenu("Menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(PauseMenu.GameIsPaused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    [InlineData(5)]
    public void levelSelectLocksLevelsAboveTheSavedOne(int saved) {

        // PlayerPrefs persists in memory across tests, so each case sets its own value first.
        PlayerPrefs.SetInt("PlayerLevel", saved);
        levelSlctControl select = make("LevelSelect").AddComponent<levelSlctControl>();
        Button[] buttons = Enumerable.Range(0, 5).Select(i => make("button").AddComponent<Button>()).ToArray();
        Text[] texts = Enumerable.Range(0, 5).Select(i => make("text").AddComponent<Text>()).ToArray();
        (select.lvl2, select.lvl3, select.lvl4, select.lvl5, select.lvl6) = (buttons[0], buttons[1], buttons[2], buttons[3], buttons[4]);
        (select.b1, select.l2, select.b2, select.l3, select.b3) = (texts[0], texts[1], texts[2], texts[3], texts[4]);
        select.gameObject.SetActive(true);
        Engine.Frame();

        for (int i = 0; i < 5; i++) {
            // Level i + 2 opens when level <= saved + 1. With saved 2, buttons 0 and 1 (levels 2
            // and 3) open; with 0 every button is locked.
            bool open = i + 1 <= saved;      //buttons are levels 2 to 6
            Assert.Equal(open, buttons[i].enabled);
            // Open levels keep a text that was never set, which is null.
            Assert.Equal(open ? null : "RRRR", texts[i].text);
        }
    }

    [Fact]
    public void cameraFollowsAtItsOffsetWithinItsBounds() {

        GameObject target = make("Player");
        target.SetActive(true);
        cameraController cam = make("Camera", 0f, 1f).AddComponent<cameraController>();
        (cam.target, cam.smoothing, cam.highY) = (target.transform, 5f, 4f);
        (cam.leftBoundry, cam.rightBoundry) = (make("left", -9f, 1f), make("right", 9f, 1f));
        cam.gameObject.SetActive(true);
        // The first frame runs with the target at (0, 0) and the camera at (0, 1); that 1 of
        // height is kept above the target later.
        Engine.Frame();

        target.transform.position = new Vector3(10f, 2f);
        Engine.Frame();
        // 5 × 0.02 = 0.1 of the 10 still to go gives 1.
        Assert.Equal(1f, cam.transform.position.x, 3);       //a tenth of the way at smoothing 5
        run(3f);
        // After 150 frames, 0.9 to the 150th power of the gap is left, about zero. y is target 2
        // plus 1, and the right boundary stays 9 ahead of the camera.
        Assert.Equal(10f, cam.transform.position.x, 2);
        Assert.Equal(3f, cam.transform.position.y, 2);
        Assert.Equal(19f, cam.rightBoundry.transform.position.x, 2);

        target.transform.position = new Vector3(100f, 10f);
        run(3f);
        // The target wants (100, 11), but the camera stops at x 64.8 and at highY 4.
        Assert.Equal(64.8f, cam.transform.position.x, 3);
        Assert.Equal(4f, cam.transform.position.y, 3);

        target.transform.position = new Vector3(-50f, -10f);
        run(3f);
        // The lower limits are the camera's starting x 0 and y 1, and the left boundary comes back
        // to 9 behind it.
        Assert.Equal(0f, cam.transform.position.x, 3);
        Assert.Equal(1f, cam.transform.position.y, 3);
        Assert.Equal(-9f, cam.leftBoundry.transform.position.x, 3);
    }

    [Fact]
    public void cloudDriftsLeftAndWrapsToHighXAtItsHeight() {

        GameObject cloud = make("Cloud", 0f, 6f);
        cloud.AddComponent<Rigidbody2D>();
        cloudContorller c = cloud.AddComponent<cloudContorller>();
        (c.speed, c.lowX, c.highX) = (5f, -1f, 20f);
        cloud.SetActive(true);

        // At speed 5 a frame moves 0.1, so the cloud is left of 0 after 5 frames. Within the next
        // 10 it passes lowX -1 and restarts near highX 20.
        run(0.1f);
        Assert.True(cloud.transform.position.x < 0f);
        run(0.2f);
        Assert.InRange(cloud.transform.position.x, 19f, 19.95f);
        Assert.Equal(6f, cloud.transform.position.y);
    }

    [Fact]
    public void destroyMeRemovesTheObjectAfterAliveTime() {

        GameObject prefab = make("Blast");
        prefab.AddComponent<DestroyMe>().aliveTime = 1f;
        // The prefab stays inactive, so its DestroyMe never starts and only the active copy counts
        // down.
        GameObject blast = Object.Instantiate(prefab, new Vector3(), Quaternion.identity);

        // 45 frames keep the copy. Destroy only records a time, and the end of a frame removes the
        // object once Time.time reaches that time, which happens within the next 10 frames.
        run(0.9f);
        Assert.True(blast);
        run(0.2f);
        Assert.False(blast);
    }

    [Fact]
    public void batPatrolsThenChasesAndHitsThePlayerAtMostOnceASecond() {

        playerHealth player = makePlayer(20f, 0f);
        GameObject bat = make("Bat");
        Rigidbody2D body = bat.AddComponent<Rigidbody2D>();
        AudioSource sound = bat.AddComponent<AudioSource>();
        bat.AddComponent<Collider2D>();
        batController b = bat.AddComponent<batController>();
        (b.target, b.explosion) = (player.transform, make("Explosion", tag: "Explosion"));
        bat.SetActive(true);

        // One step of force 250 on mass 1 over 0.02 s gives velocity 5. After 1 s of patrol the
        // push must have reversed.
        run(0.1f);
        float push = body.velocity.x;
        Assert.Equal(5f, System.Math.Abs(push), 3);          //idleDist 5 x 50 on mass 1 for one step
        run(1f);
        Assert.Equal(-push, body.velocity.x, 3);
        Assert.False(sound.isPlaying);

        // At 10 units the colliders, which reach 0.5 + 0.5, do not touch, yet the bat must already
        // chase.
        player.transform.position = bat.transform.position + new Vector3(10f, 0f);
        Engine.Frame();
        Assert.True(sound.isPlaying);
        Assert.Equal(5f, body.velocity.x, 3);               //attackForce, toward the player

        player.transform.position = bat.transform.position;
        // Overlapping colliders get OnTriggerEnter2D in this frame: one hit of 5 and one explosion
        // copy, with the inactive prefab not counted.
        Engine.Frame();
        Assert.Equal(95f, player.healthSlider.value);
        Assert.Equal(1, count("Explosion"));
        // OnTriggerStay2D arrives every frame while the pair overlaps, yet the next 5 must land
        // only after 1 s.
        run(0.9f);
        Assert.Equal(95f, player.healthSlider.value);
        run(0.2f);
        Assert.Equal(90f, player.healthSlider.value);
    }

    [Fact]
    public void birdOnTheGroundHopsTowardFacesAndFiresAtTheTarget() {

        playerHealth player = makePlayer(10f, 6f);              //over 5 above: higher hops
        GameObject ground = make("Ground", 0f, -1f);
        ground.layer = 8;
        ground.AddComponent<Collider2D>();
        // The ground at y -1 with radius 0.5 touches the groundCheck at y -0.5 for any check
        // radius. Transforms have no parents, so groundCheck and gunTip stay put while the bird
        // moves.
        ground.SetActive(true);
        GameObject blast = make("Blast", tag: "Blast");
        blast.AddComponent<Rigidbody2D>();
        GameObject bird = make("Bird");
        Rigidbody2D body = bird.AddComponent<Rigidbody2D>();
        body.mass = 350f;
        bird.AddComponent<Animator>();
        AudioSource sound = bird.AddComponent<AudioSource>();
        bird.AddComponent<Collider2D>();
        birdController b = bird.AddComponent<birdController>();
        (b.target, b.blast, b.explosion, b.jumpSpeed, b.groundLayer) = (player.transform, blast, make("Explosion"), 875f, 1 << 8);
        (b.groundCheck, b.gunTip) = (make("groundCheck", 0f, -0.5f).transform, make("gunTip", 0.5f, 0f).transform);
        bird.SetActive(true);
        float woke = Time.time;

        run(0.1f);
        Assert.True(sound.isPlaying);
        // 17500 over mass 350 is 50 per second squared, times 0.02 gives 1. 875 × 30 / 350 × 0.02
        // gives 1.5.
        Assert.Equal(1f, body.velocity.x, 3);               //hopDist 0.5 x 7 x 5000 on mass 350
        Assert.Equal(1.5f, body.velocity.y, 3);             //jumpSpeed x 30
        // The x scale is negative while the target is to the right.
        Assert.Equal(-1f, bird.transform.localScale.x);

        // Time.time carries over from earlier tests, so the wait is measured from woke; the first
        // blast must come 2 to 2.1 s after it.
        for (int i = 0; i < 150 && count("Blast") == 0; i++) Engine.Frame();
        Assert.InRange(Time.time - woke, 2f, 2.1f);
        GameObject shot = GameObject.FindGameObjectWithTag("Blast");
        // gunTip never moves, so the blast starts exactly at its x of 0.5.
        Assert.Equal(0.5f, shot.transform.position.x);
        Vector2 toward = player.transform.position - bird.transform.position;
        toward.Normalize();
        Assert.Equal(toward.x, shot.GetComponent<Rigidbody2D>().velocity.x, 3);

        // An inactive ground collider is not live, so OverlapCircle finds nothing. With no gravity
        // the velocity then stays as it was.
        ground.SetActive(false);
        run(0.1f);
        Vector2 flying = body.velocity;
        run(1f);
        Assert.Equal(flying.x, body.velocity.x);            //no hops off the ground
        // The test blast has no DestroyMe, so the first one is still counted, and no second one
        // may appear in that 1.1 s.
        Assert.Equal(1, count("Blast"));

        player.transform.position = bird.transform.position;
        Engine.Frame();
        Assert.Equal(95f, player.healthSlider.value);
    }

    [Fact]
    public void cactusFiresAVolleyTowardThePlayerSideOnlyInRange() {

        playerHealth player = makePlayer(10.5f, 0f);
        GameObject needle = make("Needle", tag: "Needle");
        needle.AddComponent<Rigidbody2D>();
        GameObject cactus = make("Cactus");
        AudioSource sound = cactus.AddComponent<AudioSource>();
        cactusController c = cactus.AddComponent<cactusController>();
        (c.projectile, c.fireRate) = (needle, 1f);
        (c.shootPointLeft, c.shootPointRight) = (make("left", -0.5f, 0f).transform, make("right", 0.5f, 0f).transform);
        cactus.SetActive(true);

        run(1f);
        // With the player 10.5 away, there must be no volley and no sound within a second.
        Assert.Equal(0, count("Needle"));
        Assert.False(sound.isPlaying);

        player.transform.position = new Vector3(-5f, 0f);
        Engine.Frame();
        Assert.True(sound.isPlaying);
        GameObject[] volley = GameObject.FindGameObjectsWithTag("Needle");
        // The player is on the left, so all three needles leave from the left shoot point.
        Assert.All(volley, n => Assert.Equal(-0.5f, n.transform.position.x));
        // FindGameObjectsWithTag returns objects in creation order, so the velocities are checked
        // in firing order.
        Assert.Equal(new[] { (-3f, 2f), (-3f, 0f), (-3f, -2f) }, volley.Select(n => (n.GetComponent<Rigidbody2D>().velocity.x, n.GetComponent<Rigidbody2D>().velocity.y)));

        player.transform.position = new Vector3(5f, 0f);
        // With fireRate 1 there is nothing new after 0.9 s and a second volley by 1.1 s. Skip(3)
        // drops the first volley, which stays alive.
        run(0.9f);
        Assert.Equal(3, count("Needle"));
        run(0.2f);
        Assert.Equal(new[] { 3f, 3f, 3f }, GameObject.FindGameObjectsWithTag("Needle").Skip(3).Select(n => n.GetComponent<Rigidbody2D>().velocity.x));
    }

    [Fact]
    public void bossSpikeFallsWrapsToHighYAndHitsThePlayer() {

        playerHealth player = makePlayer(10f, 0f);
        GameObject spike = make("Spike", 0f, 5f);
        spike.AddComponent<Rigidbody2D>();
        spike.AddComponent<Collider2D>();
        bossSpikeController s = spike.AddComponent<bossSpikeController>();
        (s.speed, s.highY, s.lowY, s.explosion) = (5f, 5f, -1f, make("Explosion"));
        spike.SetActive(true);

        // At 5 a second, 25 frames drop the spike about 2.5 from y 5.
        run(0.5f);
        Assert.InRange(spike.transform.position.y, 2.5f, 3f);
        // Another 45 frames would take it to about -2, past lowY -1, so it must have restarted at
        // highY 5 and fallen again.
        run(0.9f);
        Assert.InRange(spike.transform.position.y, 3.5f, 5f);

        player.transform.position = spike.transform.position;
        Engine.Frame();
        // The colliders overlap at the same position, so the player takes one hit of 5.
        Assert.Equal(95f, player.healthSlider.value);
    }

    [Theory]
    [InlineData("blast", "blast", true)]
    [InlineData("blast", "special", false)]
    [InlineData("blast", "grenade", true)]
    [InlineData("specialOnly", "grenade", false)]
    [InlineData("specialOnly", "special", true)]
    [InlineData("all", "special", true)]
    public void enemyTakesDamageOnlyFromTheProjectilesItAllows(string damageFrom, string proj, bool hurt) {

        GameObject enemy = make("Enemy", tag: "Enemy");
        Animator anim = enemy.AddComponent<Animator>();
        enemyHealth e = enemy.AddComponent<enemyHealth>();
        (e.maxHealth, e.damageFrom, e.excludeScore) = (10f, damageFrom, true);
        // excludeScore keeps a kill from scoring, as the next test shows.
        enemy.SetActive(true);
        Engine.Frame();

        e.addDamage(10f, proj);
        // 10 damage on 10 health kills only when the projectile is allowed; this frame removes a
        // destroyed enemy, and the cast below then gives false.
        Engine.Frame();
        Assert.Equal(hurt, anim.GetBool("enemyHurt"));
        Assert.Equal(!hurt, (bool)enemy);
    }

    [Fact]
    public void enemyDeathExplodesAndScoresByTagUnlessExcluded() {

        (Text game, Text level) = makeScores();
        GameObject explosion = make("Explosion", tag: "Explosion");
        enemyHealth[] enemies = new[] { "Enemy", "Enemy", "Target", "Enemy" }.Select(tag => make(tag, 0f, 0f, tag).AddComponent<enemyHealth>()).ToArray();
        foreach (enemyHealth e in enemies) {
            (e.maxHealth, e.explosion) = (10f, explosion);
            e.gameObject.SetActive(true);
        }
        enemies[3].excludeScore = true;
        Engine.Frame();

        enemies[0].addDamage(5f, "blast");
        // 5 of 10 health leaves the enemy alive, so no score has been written yet.
        Assert.Null(level.text);
        enemies[0].addDamage(5f, "blast");
        enemies[1].addDamage(10f, "blast");
        enemies[2].addDamage(10f, "blast");
        enemies[3].addDamage(10f, "blast");
        // The kills above recorded the current Time.time; this frame advances time and removes all
        // four enemies.
        Engine.Frame();
        // Enemy kills count on the level (enemies 0 and 1, not the excluded 3), and the Target
        // kill counts on GameControl. The inactive explosion prefab is not counted, so the 4 are
        // one copy per death.
        Assert.Equal("Score: 2", level.text);
        Assert.Equal("Score: 1", game.text);
        Assert.Equal(4, count("Explosion"));
        Assert.DoesNotContain(enemies, e => e);
    }

    [Fact]
    public void bossShowsHealthOnItsSliderAndScoresOnce() {

        (Text game, Text level) = makeScores();
        GameObject boss = make("Boss", tag: "Boss");
        Animator anim = boss.AddComponent<Animator>();
        bossHealth b = boss.AddComponent<bossHealth>();
        (b.maxHealth, b.healthSlider) = (20f, make("Slider").AddComponent<Slider>());
        boss.SetActive(true);
        Engine.Frame();

        b.addDamage(5f);
        // 15 shows only because maxValue was raised from the slider's default of 1.
        Assert.Equal(15f, b.healthSlider.value);
        Assert.True(anim.GetBool("enemyHurt"));
        b.addDamage(15f);
        // This hit lands after health has reached 0, and it must not add a second score.
        b.addDamage(5f);
        Engine.Frame();
        Assert.False(boss);
        Assert.Equal("Score: 1", level.text);
        // A boss kill counts on the level only.
        Assert.Null(game.text);
    }

    [Fact]
    public void playerLosesHealthOnItsSliderAndDiesAtZero() {

        playerHealth player = makePlayer(0f, 0f, 10f);
        // Start sets the slider's maxValue to 10. Without this frame the default of 1 would clamp
        // the 6 shown below.
        Engine.Frame();

        player.addDamage(4f);
        Engine.Frame();
        Assert.Equal(6f, player.healthSlider.value);
        Assert.True(player);
        // 6 more takes health to 0, which the <= 0 check counts as dead. The object goes at the
        // end of the next frame.
        player.addDamage(6f);
        Engine.Frame();
        Assert.False(player);
    }
}
