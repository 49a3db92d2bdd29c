/*
 * Keeps four local high-score tables (single player or co-op, survival or timed) as XML files
 * under the user's Personal folder, and draws the score screen. Load reads the tables into static
 * lists, addScore inserts a finished game's result and keeps each table sorted and at most ten
 * long, and save writes the lists back. getScores or update turn the chosen table into text rows
 * in the shared scores list. drawScores paints those rows, highlighting the player named by the
 * last getScores call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using System.IO;

namespace _8_BIT_Zombie_Sim
{
    /// <summary>
    /// One table entry. XmlSerializer needs the public fields and the parameterless constructor to
    /// write and rebuild entries.
    /// </summary>
    public class Highscore
    {
        public int score;
        public string tag;

        public Highscore() { }
        /// <summary>
        /// The first argument is stored as the score. For survival tables it holds more than the
        /// wave number, since the display drops its last two digits.
        /// </summary>
        public Highscore(int wave, string name)
        {
            score = wave;
            tag = name;
        }
    }

    static class Scores
    {
        static string name = "";

        static int loadingCounter;
        static ScoreBoard prevScoreBoard;
        static SteamType prevSteamType;

        static List<Highscore> timedHighscores;
        static List<Highscore> timedCoopHighscores;
        static List<Highscore> survivalHighscores;
        static List<Highscore> survivalCoopHighscores;

        /// <summary>
        /// One serializer, built once, reads and writes all four files, since every file holds the
        /// same List&lt;Highscore&gt; type.
        /// </summary>
        static readonly XmlSerializer highscoresWriter = new XmlSerializer(typeof(List<Highscore>));
        static string saveContainer;


        /// <summary>
        /// Only the survival file's existence is checked. When it is absent, save first writes all
        /// four files from the current in-memory lists, so the four reads that follow have a file
        /// to open. Each read replaces the whole list held in memory.
        /// </summary>
        public static void Load()
        {
            if (!File.Exists(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\SurvivalHighscores.xml"))
            {
                save();
            }

            using (StreamReader srSurvival = new StreamReader(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\SurvivalHighscores.xml"))
            {
                survivalHighscores = highscoresWriter.Deserialize(srSurvival) as List<Highscore>;
            }
            using (StreamReader srSurvivalCoop = new StreamReader(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\SurvivalCoopHighScores.xml"))
            {
                survivalCoopHighscores = highscoresWriter.Deserialize(srSurvivalCoop) as List<Highscore>;
            }
            using (StreamReader srTimed = new StreamReader(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\TimedHighscores.xml"))
            {
                timedHighscores = highscoresWriter.Deserialize(srTimed) as List<Highscore>;
            }
            using (StreamReader srTimedCoop = new StreamReader(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\TimedCoopHighScores.xml"))
            {
                timedCoopHighscores = highscoresWriter.Deserialize(srTimedCoop) as List<Highscore>;
            }
        }

        /// <summary>
        /// Passing false as the second argument makes each file get overwritten rather than
        /// appended to, so a file always holds exactly one serialized list.
        /// </summary>
        public static void save()
        {
            using (StreamWriter swSurvival = new StreamWriter(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\SurvivalHighscores.xml", false, Encoding.UTF8))
            {
                highscoresWriter.Serialize(swSurvival, survivalHighscores);
            }
            using (StreamWriter swSurvivalCoop = new StreamWriter(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\SurvivalCoopHighScores.xml", false, Encoding.UTF8))
            {
                highscoresWriter.Serialize(swSurvivalCoop, survivalCoopHighscores);
            }
            using (StreamWriter swTimed = new StreamWriter(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\TimedHighscores.xml", false, Encoding.UTF8))
            {
                highscoresWriter.Serialize(swTimed, timedHighscores);
            }
            using (StreamWriter swTimedCoop = new StreamWriter(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SavedGames\\Dead Pixels\\Dead Pixels\\AllPlayers\\TimedCoopHighScores.xml", false, Encoding.UTF8))
            {
                highscoresWriter.Serialize(swTimedCoop, timedCoopHighscores);
            }
        }

        /// <summary>
        /// Results are not recorded at all while achievements are unlockable or the debug or mod
        /// flags are set.
        /// </summary>
        public static void addScore(int score, string name, bool coop, bool timed)
        {
            if (Achievements.UnlockableOn || Global.debug || Global.mod)
            {
                return;
            }
            Highscore newHighscore = new Highscore(score, name);
            List<Highscore> list;

            if (coop)
            {
                if (timed)
                    list = timedCoopHighscores;
                else
                    list = survivalCoopHighscores;
            }
            else
            {
                if (timed)
                    list = timedHighscores;
                else
                    list = survivalHighscores;
            }


            // An entry is skipped only when one with both the same score and the same tag already
            // exists. The same name with a different score is still added.
            if (newScore(score, name, list))
            {
                list.Add(newHighscore);
            }

            // Timed tables sort ascending, so a smaller time ranks higher. Survival tables sort
            // descending. The sort runs even when nothing was added.
            ScoreComparer comparer = new ScoreComparer(timed);
            list.Sort(comparer);
            // After sorting, an eleventh entry is the worst one, and it is dropped. For example, a
            // full table of ten plus a new entry becomes eleven, and index 10 is removed. If the
            // new score ranks last, it is the one removed.
            if (list.Count == 11)
            {
                list.Remove(list[10]);
            }
        }


        /// <summary>
        /// Returns true unless the list already has an entry matching both the score and the name.
        /// </summary>
        static bool newScore(int wave, string name, List<Highscore> list)
        {
            foreach (Highscore highscore in list)
            {
                if (highscore.score == wave)
                {
                    if (name == highscore.tag)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the display rows only when the selected board differs from the previous call's,
        /// so calling it every frame costs nothing until the board changes. Non-local boards update
        /// the remembered board but leave scores as it was. steamType is not used here.
        /// </summary>
        public static void update(ScoreBoard scoreBoard, SteamType steamType)
        {
            if (prevScoreBoard != scoreBoard)
            {
                prevScoreBoard = scoreBoard;
                if (local(scoreBoard))
                {
                    scores = new List<string[]>();
                    List<Highscore> list = null;
                    switch (scoreBoard)
                    {
                        case ScoreBoard.localCoopSurvival:
                            list = survivalCoopHighscores;
                            break;
                        case ScoreBoard.localCoopTimed:
                            list = timedCoopHighscores;
                            break;
                        case ScoreBoard.localSingleSurvival:
                            list = survivalHighscores;
                            break;
                        case ScoreBoard.localSingleTimed:
                            list = timedHighscores;
                            break;
                    }

                    int ind = 0;
                    foreach (Highscore highscore in list)
                    {
                        ind++;
                        string score;
                        if (!timed(scoreBoard))
                        {
                            // Integer division by 100 for a non-negative score, so a stored 1250
                            // shows as wave 12.
                            int wave = (highscore.score - highscore.score % 100) / 100;
                            score = (wave).ToString();
                        }
                        else
                        {
                            score = minutes(highscore.score);
                        }
                        scores.Add(new string[] { ind.ToString(), score, highscore.tag });
                    }
                }
            }
        }


        /// <summary>
        /// Splits the value into whole sixties and a remainder padded to two digits. For example,
        /// 125 gives "2:05" and 59 gives "0:59".
        /// </summary>
        static string minutes(int value)
        {
            string output = "";
            output += (value - value % 60) / 60;
            output += ":";
            output += pad(value % 60, 2);

            return output;
        }

        /// <summary>
        /// Display rows of [place, score text, tag], filled by getScores or update and read by
        /// drawScores.
        /// </summary>
        static List<string[]> scores = new List<string[]>();
        static bool scoresToDownload;
        /// <summary>
        /// Also records the player's gamertag in name, which drawScores uses to highlight that
        /// player's rows. For a non-local board it returns right after that, leaving scores
        /// unchanged.
        /// </summary>
        public static void getScores(ScoreBoard scoreBoard, PlayerStats playerStats)
        {
            name = playerStats.gamertag();

            if (!local(scoreBoard)) return;
            scores = new List<string[]>();
            List<Highscore> list = null;
            switch (scoreBoard)
            {
                case ScoreBoard.localCoopSurvival:
                    list = survivalCoopHighscores;
                    break;
                case ScoreBoard.localCoopTimed:
                    list = timedCoopHighscores;
                    break;
                case ScoreBoard.localSingleSurvival:
                    list = survivalHighscores;
                    break;
                case ScoreBoard.localSingleTimed:
                    list = timedHighscores;
                    break;
            }

            int ind = 0;
            foreach (Highscore highscore in list)
            {
                ind++;
                string score;
                if (!timed(scoreBoard))
                {
                    // The stored survival value is shown with its last two digits dropped, e.g.
                    // 437 shows as wave 4.
                    int wave = (highscore.score - highscore.score % 100) / 100;
                    score = (wave).ToString();
                }
                else
                {
                    score = minutes(highscore.score);
                }
                scores.Add(new string[] { ind.ToString(), score, highscore.tag });
            }
        }

        /// <summary>
        /// The heading line is assembled from the three board helpers. Any non-local board is
        /// labelled as Steam, and only those boards show the change-view prompt. Score rows are
        /// drawn only for local boards.
        /// </summary>
        public static void draw(PlayerStats playerStats, ScoreBoard scoreBoard, SteamType steamType)
        {
            Sprite.drawText(new Vector2(200, 12), "last stand scores.", 5, Color.White);
            string info = "     ";
            if (local(scoreBoard))
            {
                info += "Local ";
            }
            else
            {
                info += "Steam ";
            }
            if (coop(scoreBoard))
            {
                info += "Co-op ";
            }
            else
            {
                info += "single player ";
            }
            if (timed(scoreBoard))
            {
                info += "Time attack times ";
            }
            else
            {
                info += "Survival scores ";
            }
            Sprite.drawText(new Vector2(200, 70), info, 3, Color.White);
            // Semi-transparent panel behind the prompts at the bottom of the screen.
            Sprite.batch.Draw(Sprite.block, new Rectangle(130, 560, 1020, 120), Color.Black * 0.5f);
            if (local(scoreBoard))
            {
                drawScores(scoreBoard);
            }


            string steam = "";
            switch (steamType)
            {
                case SteamType.friends:
                    steam = "Freind's scores";
                    break;
                case SteamType.player:
                    steam = "Player's score";
                    break;
                case SteamType.top:
                    steam = "Top scores";
                    break;
            }
            if (!local(scoreBoard))
            {
                Sprite.drawText(new Vector2(210, 600), "Change view: " + steam, 3);
                playerStats.drawbutton(GameAction.switchScores, new Rectangle(160, 600, 50, 50), Color.White);
            }
            // The back prompt is drawn only for keyboard players.
            if (playerStats.padNo == PlayerStats.playerPads.keyboard)
            {
                playerStats.drawbutton(GameAction.back, new Rectangle(160, 635, 50, 50), Color.White);
                Sprite.drawText(new Vector2(210, 640), "back", 3);
            }
        }

        /// <summary>
        /// Advances a shared counter on each call and wraps it to 0 once it passes 90, so it cycles
        /// through 0 to 90. The counter gives 1 + counter/10 dots: 1 at counter 0 and 10 at counter
        /// 90. The string is then padded with spaces to ten characters so its width stays fixed.
        /// </summary>
        static void drawLoadingCounter(Vector2 pos)
        {
            loadingCounter++;
            if (loadingCounter > 90)
            {
                loadingCounter = 0;
            }
            string dots = ".";
            for (int i = 0; i < loadingCounter / 10; i++)
                dots += ".";

            for (int i = dots.Length; i < 10; i++)
            {
                dots += " ";
            }
            Sprite.drawText(pos, dots, 3, Color.White, true);
        }

        private static void drawScores(ScoreBoard scoreBoard)
        {

            // Column headers. The second column is labelled Time or Wave to match how update and
            // getScores formatted the score text.
            int yPos = 120;
            Sprite.drawText(new Vector2(130, yPos),      "Place", 3, Color.White);
            Sprite.drawText(new Vector2(300, yPos), timed(scoreBoard) ? "Time" : "Wave", 3, Color.White);
            Sprite.drawText(new Vector2(450, yPos),     "Name", 3, Color.White);

            // Ten alternating 40-pixel stripes from y=160, starting with a shaded one, lay out ten
            // row slots whatever the number of rows.
            yPos = 160;
            bool alternate = true;
            for (int i = 0; i < 10; i++)
            {
                if (alternate)
                    Sprite.batch.Draw(Sprite.block, new Rectangle(128, yPos, 1024, 40), Color.Black * 0.5f);
                alternate = !alternate;
                yPos += 40;
            }

            yPos = 160;
            foreach (string[] score in scores)
            {
                Color textColor = Color.White;
                // Rows whose tag equals the name stored by getScores are drawn in yellow.
                if (score[2] == name)
                {
                    textColor = Color.Yellow;
                }
                Sprite.drawText(new Vector2(130, yPos), score[0], 3, textColor);
                Sprite.drawText(new Vector2(300, yPos), score[1], 3, textColor);
                Sprite.drawText(new Vector2(450, yPos), score[2], 3, textColor);
                yPos += 40;
            }
        }
        /// <summary>
        /// True only for the two local timed boards.
        /// </summary>
        static bool timed(ScoreBoard type)
        {
            if (type == ScoreBoard.localCoopTimed || type == ScoreBoard.localSingleTimed)
                return true;
            return false;
        }

        /// <summary>
        /// True for the four local board values and false for every other value.
        /// </summary>
        static bool local(ScoreBoard type)
        {
            if (type == ScoreBoard.localCoopSurvival || type == ScoreBoard.localCoopTimed || type == ScoreBoard.localSingleSurvival || type == ScoreBoard.localSingleTimed)
                return true;
            return false;
        }

        /// <summary>
        /// True only for the two local co-op boards.
        /// </summary>
        static bool coop(ScoreBoard type)
        {
            if (type == ScoreBoard.localCoopSurvival || type == ScoreBoard.localCoopTimed)
                return true;
            return false;
        }

        /// <summary>
        /// Left-pads with zeros to the given width, so pad(5, 2) gives "05". When the number
        /// already has that many characters or more, padding is zero or negative, the loop does not
        /// run, and the number comes back unchanged.
        /// </summary>
        static string pad(int number, int digets)
        {
            int padding = digets - number.ToString().Count();
            string output = "";
            for (int i = 0; i < padding; i++)
            {
                output += "0";
            }
            output += number.ToString();

            return output;
        }
        /// <summary>
        /// Orders entries by score alone. Equal scores compare as 0, so List.Sort, which is not
        /// stable, may leave ties in either order.
        /// </summary>
        class ScoreComparer : IComparer<Highscore>
        {
            bool accending;
            public ScoreComparer(bool accending)
            {
                this.accending = accending;
            }
            public int Compare(Highscore x, Highscore y)
            {
                // In ascending mode a smaller score comes first. The other branch reverses the
                // signs so that a larger score comes first.
                if (accending)
                {
                    if (x.score > y.score)
                    {
                        return 1;
                    }
                    else if (x.score == y.score)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (x.score < y.score)
                    {
                        return 1;
                    }
                    else if (x.score == y.score)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
        }
    }
}
