/*
 * Checks single game rules by calling the game's classes directly, with no running game. The tests
 * step input with GameData.Frame, passing the keys to hold for that frame. Private fields and
 * methods are reached by reflection, through GameData.Field or GetMethod. Each test builds its own
 * objects, then drives them with frames or update calls and asserts on the fields that result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using _8_BIT_Zombie_Sim;
using Launcher = Dead_Pixels_Launcher;

namespace DeadPixels.Tests
{
    /// <summary>The game's rules that the mends of code and data restore.</summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this setup runs before every test.
        /// </summary>
        public RuleTests()
        {
            GameData.Load();
            // No key held from an earlier test.
            GameData.Frame();
            // Two empty frames clear both the current key state and the one before it, which
            // one-shot checks compare against.
            GameData.Frame();
        }

        [Fact]
        public void OneShotActionsFireOncePerPressAndHeldOnesEveryFrame()
        {
            PlayerStats player = GameData.KeyboardPlayer(GameData.Layout("Keyboard and Mouse"));
            Assert.Equal("Keyboard and Mouse", player.controlName);

            // First frame with Enter: a new press, so the one-shot check is true.
            GameData.Frame(Keys.Enter);
            Assert.True(player.actionButtonPressed(GameAction.accept));
            // Enter again: still held, so the one-shot check is false but the held check, with
            // false passed, is true.
            GameData.Frame(Keys.Enter);
            Assert.False(player.actionButtonPressed(GameAction.accept));
            Assert.True(player.actionButtonPressed(GameAction.accept, false));
            // With Enter released, the held check turns false too.
            GameData.Frame();
            Assert.False(player.actionButtonPressed(GameAction.accept, false));
        }

        [Fact]
        public void TheScoreBoardAndSteamViewCyclesWrapAtBothEnds()
        {
            // A new empty home means Scores.Load finds no score file left by another test.
            GameRunner.NewHome();
            Scores.Load();
            // The layout binds only D, A and Z, to menu right, menu left and switching scores.
            var layout = new ControlConfig { name = "test", controlType = ContolType.keyboard, mouseActions = new List<MouseAction>(),
                keyActions = new List<KeyAction> { new KeyAction(GameAction.menuRight, Keys.D), new KeyAction(GameAction.menuLeft, Keys.A), new KeyAction(GameAction.switchScores, Keys.Z) } };
            var menu = new Menu(GameData.KeyboardPlayer(layout), "v") { menuState = Menu.MenuState.highscores };
            var boards = new List<object>();
            // An empty frame follows each press so the next frame's key counts as a new press.
            foreach (Keys key in new[] { Keys.D, Keys.D, Keys.D, Keys.A })
            {
                GameData.Frame(key);
                menu.update();
                GameData.Frame();
                menu.update();
                boards.Add(GameData.Field(menu, "scoreBoard"));
            }
            // Three steps forward, then one back, which returns to the second board.
            Assert.Equal(new object[] { ScoreBoard.localSingleTimed, ScoreBoard.localCoopTimed, ScoreBoard.localSingleSurvival, ScoreBoard.localCoopTimed }, boards);

            var views = new List<object>();
            // Three Z presses step the view from player to friends to top.
            for (int i = 0; i < 3; i++)
            {
                GameData.Frame(Keys.Z);
                menu.update();
                GameData.Frame();
                views.Add(GameData.Field(menu, "steamType"));
            }
            Assert.Equal(new object[] { SteamType.player, SteamType.friends, SteamType.top }, views);
        }

        [Fact]
        public void AKilledZombieDropsAMoneyCoinWorthItsRolledAmount()
        {
            // The second character is dead, so only the first one's money is checked.
            var players = new[] { new Character(0, 0), new Character(1, 0) };
            players[1].alive = false;
            // The zombie stands on player 0 with zero health. Forty updates give it time to drop
            // its coin and the coin time to reach that player, whose money must equal the 37
            // passed in.
            var zombie = new Zombie(5000, 1, players[0].pos, 37, ZombieType.normal) { health = 0 };
            for (int frame = 0; frame < 40; frame++)
                zombie.update(players, new List<Zombie> { zombie }, new List<GameObject>());
            Assert.Equal(37, players[0].money);
        }

        [Fact]
        public void AKnockedBackZombieStopsAtAStreetObject()
        {
            var car = new GameObject(new Vector4(1000, 500, 0, 0), null, Vector4.Zero, 0);
            car.makeSolid(new Point(100, 40));
            var zombie = new Zombie(5000, 1, new Vector2(900, 490), 0, ZombieType.normal);
            // The hit comes from (100, 700), so the knockback pushes the zombie at (900, 490)
            // toward the solid car at x 1000. It must move yet end outside the car's box.
            zombie.damageZombie(1, 0, true, 60, new List<Zombie> { zombie }, new Vector2(100, 700), new List<GameObject> { car }, false);
            Assert.NotEqual(new Vector2(900, 490), zombie.pos);
            Assert.False(car.collide(zombie.pos));
        }

        [Fact]
        public void AmbushPointsComeMoreOftenAtHigherModesAndNeverAtModeZero()
        {
            var director = new AI_Director();
            // The result is rolled, so twenty rounds are checked: mode 0 must give 0 and mode 5 a
            // point from 1500 to 8000.
            for (int i = 0; i < 20; i++)
            {
                director.mode = 0;
                Assert.Equal(0, director.ambushpoint(8000, 0));
                director.mode = 5;
                Assert.InRange(director.ambushpoint(8000, 0), 1500, 8000);
            }
        }

        [Fact]
        public void SellingAllOfTheEquippedWeaponKeepsOneThatTheTraderDoesNotGet()
        {
            // The trader is made with an empty list of wanted items.
            var trader = new Traider(1, 1, new Item.Name[0]);
            var player = new Character(0, 0);
            player.inventory[Item.Name.handGun1] = 3;
            player.equipedWeapon = Item.Name.handGun1;
            int stock;
            // If the trader holds no guns, TryGetValue leaves stock at 0.
            trader.inventory.TryGetValue(Item.Name.handGun1, out stock);
            ((Item.Name[])GameData.Field(trader, "selectedItemType"))[0] = Item.Name.handGun1;

            // sellAll is private and is picked out by its parameter types.
            typeof(Traider).GetMethod("sellAll", BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(Character), typeof(bool) }).Invoke(trader, new object[] { player, false });

            // Three guns are sold, one is kept because it is equipped, and two go to the trader.
            Assert.Equal(1, player.inventory[Item.Name.handGun1]);
            Assert.Equal(stock + 2, trader.inventory[Item.Name.handGun1]);
        }

        [Fact]
        public void BoxedAmmunitionFromACrateLeavesThePlayerAbleToWalk()
        {
            PlayerStats input = GameData.KeyboardPlayer(GameData.Layout("Keyboard and Mouse"));
            var player = new Character(0, 1);
            player.updateCharactersStats();
            // The crate sits at the player's position, so updateCrate hands its goods to this
            // player.
            var crate = new SaveFile.CrateSaves { pos = player.pos, targetStreet = 0 };
            crate.inventory.Add((int)Item.Name.smallGas, 2);
            crate.inventory.Add((int)Item.Name.boxOf400ninemm, 1);
            crate.inventory.Add((int)Item.Name.boxOf24Shells, 6);
            new TheSolution.OrderingSystem(0, new List<SaveFile.CrateSaves> { crate }).updateCrate(player, 0, new Character(1, 1), false);
            Assert.Equal(1000, player.inventory[Item.Name.gas]);
            // After the crate, the boxed ammunition must not push the weight over the player's
            // limit.
            Assert.True(player.inventoryWeight() <= player.maxWeight());

            float x = player.pos.X;
            // One update with D held must move the player right, since the player is not
            // encumbered.
            GameData.Frame(Keys.D);
            player.update(input, new List<Zombie>(), new List<GameObject>(), new Building[0], 0, 10000, 0);
            Assert.False(player.encumbered);
            Assert.True(player.pos.X > x);
        }

        [Fact]
        public void TheLastStandShopCountsDownInPlayThenTheWaveComes()
        {
            var director = new AI_Director();
            var lastStand = new LastStand(false, false);
            director.regenerate(1, 3, 2, false, "", 3, null, lastStand);
            var street = new Street(0, false, new[] { StreetType.lastStandMall }, director, null, 2);
            lastStand.street = street;
            var players = new[] { new Character(0, 2), new Character(1, 2) };
            var objects = new List<GameObject>();

            // updateWave is called until it returns true, which opens the shop with its timer at
            // 600.
            while (!lastStand.updateWave(1000, players)) { }
            Assert.Equal(600, lastStand.timer);
            Assert.All(street.buildings, b => Assert.Equal(BuildingState.trader, b.state));

            // Each update takes one off the timer: 599 updates leave 1, and no zombies come while
            // the shop is open.
            for (int i = 0; i < 599; i++)
                lastStand.update(GamePlayState.normal, director, players, 1000, objects);
            Assert.Equal(1, lastStand.timer);
            Assert.Empty(street.zombies);
            // The update that ends the timer boards up every building, and the next one brings the
            // wave.
            lastStand.update(GamePlayState.normal, director, players, 1000, objects);
            Assert.All(street.buildings, b => Assert.Equal(BuildingState.boardedUp, b.state));
            lastStand.update(GamePlayState.normal, director, players, 1000, objects);
            Assert.NotEmpty(street.zombies);
        }
    }
}
