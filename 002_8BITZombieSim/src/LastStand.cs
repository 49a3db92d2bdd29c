namespace _8_BIT_Zombie_Sim
{
    #if WINDOWS
    using System.Windows.Forms;
    #endif
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System.Collections.Generic;
    using System;
    using System.Linq;

    class LastStand
	{
        const int waveMessageTimer = 300;
		bool viewScores;
		int endTimer;
		int LastStandTimer;
        public string playTime
        {
            get
            {
                int timeInMinutes = (LastStandTimer - LastStandTimer % 3600) / 3600;
                int timeInSeconds = ((LastStandTimer - LastStandTimer % 60) / 60) % 60;
                return pad(timeInMinutes, 2) + ":" + pad(timeInSeconds, 2);
            }
        }

        public int playTimeInSeconds
        {
            get
            {
                return LastStandTimer / 60;
            }
        }

		public int subWave = -1;

		public int wave = 1;

        private SteamType steamType = SteamType.player;

		public Traider trader;

		public int timer;

		public int counter;

		public Street street;

		private List<string> waveText;

		public bool timed;

		int p1health;

		int p2health;

		int waveTime;

		int linesToDraw;

		int p2highestCombo;

		int p1highestCombo;

		public LastStand(bool timed, bool coop)
		{
			this.timed = timed;
			var rand = new Random();
            trader = new Traider(rand.Next(0, 50000), 0, new Item.Name[]{});
			waveText = new List<string>();
			waveText.Add("Wave: 1");
			waveText.Add("Get Ready to fight!");
		}

		public GamePlayState update(GamePlayState gameplayState, AI_Director director, Character[] characters, int cameraPos, List<GameObject> gameObjects)
		{
			int music;
			if (gameplayState != GamePlayState.wave && timer ==0)
			{
				music = 0;
			}
			else
			{
				music = 1;
			}
			Sound.LastStandUpdate(music != 0);

			if (p1highestCombo < characters[0].combo)
			{
				p1highestCombo = characters[0].combo;
			}

			if (p2highestCombo < characters[1].combo)
			{
				p2highestCombo = characters[1].combo;
			}

			if (gameplayState == GamePlayState.normal)
			{
				waveTime++;
				if (timer != 0)
				{
					timer--;
					if (timer == 0)
					{
						closeStore();
					}

					if (timer == 60 || timer == 120 || timer == 180)
					{
                        Sound.playSound("endStarter");
					}

					if (timer == 0)
					{
                        Sound.playSound("starter");
					}
				}
				else
				{
					LastStandTimer++;

					if (!zombiesAlive(street.zombies))
					{
						subWave++;
                        if (subWave == wave * 3)
						{
							subWave = MathHelper.Clamp(wave - 1, -1, 10);
							rewards(characters);
                            waveTime = 0;
							wave++;
							p1health = characters[0].health;
							p2health = characters[1].health;

							if (timed && wave == 7)
							{
								Achievements.SetAchievement("speedRun");
								return GamePlayState.dead;
							}
							if (wave == 10)
							{
								Achievements.SetAchievement("10Waves");
							}
							return GamePlayState.wave;
						}

						director.spawnAmbush(subWave % 30, cameraPos, street.zombies, gameObjects);
					}
				}
			}

			return gameplayState;
		}

		private bool zombiesAlive(List<Zombie> zombies)
		{
			foreach (Zombie item in zombies)
			{
				if (item.health > 0)
				{
					return true;
				}
			}

			return false;
		}

		void rewards(Character[] characters)
		{
            waveText = new List<string>();

			if (wave == 0)
			{
				return;
			}

			waveText.Add("wave " + wave + " complete.");

			for (int j = 0; j < 2; j++)
			{
				if (characters[j].alive)
				{
					int totalBounus = 0;
					int comboBonus = 0;
					int lowHealthBonus = 0;
					int survivorBonus = 0;

					survivorBonus = wave * 50 + waveMessageTimer;

					waveText.Add("P" + (j + 1) + " Survivor bonus :$" + survivorBonus);

					if (j == 0)
					{
						if (p1highestCombo > 1)
						{
							comboBonus = p1highestCombo  * 50;
							waveText.Add("P1 combo bonus :$" + comboBonus);
						}
					}
					else
					{
						if (p2highestCombo > 1)
						{
							comboBonus = p2highestCombo  * 50;
							waveText.Add("P2 combo bonus :$" + comboBonus);
						}
					}

					if (characters[j].health < 30)
					{
						lowHealthBonus = 200;
						waveText.Add("P" + (j + 1) + " low health bonus :$" + lowHealthBonus);
					}

					totalBounus = lowHealthBonus + survivorBonus + comboBonus;
					waveText.Add("-P" + (j + 1) + " Total bonus :$" + totalBounus);

					characters[j].money += totalBounus;

                    Sound.playSound("cash");

                    characters[j].addRisingMessage("+$" + totalBounus, Color.White);
				}
			}

			p1highestCombo = 0;
			p2highestCombo = 0;
		}

		public void drawWave(Character[] characters)
		{
			int x = 565;

			int y = 0;

			float alpha = .75f;

			x += (60 - counter) * 21;
			if (counter < 60)
			{
				linesToDraw = waveText.Count;
				y -= ((60 - counter) * 12);
				alpha = .025f * counter;
				alpha = MathHelper.Clamp(alpha, 0f, .75f);
			}

			int half = waveMessageTimer - 60;
			if (counter > half)
			{
				linesToDraw = waveText.Count - ((counter - half) / (30 / waveText.Count));
				y += ((half - counter) * 12);
				alpha = .75f + .025f * (half - counter);
				alpha = MathHelper.Clamp(alpha, 0f, .75f);
			}

            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720),  Color.Black * alpha);
            Sprite.batch.Draw(Sprite.wave, new Rectangle(0, y, 1280, 720), Color.White);

			int j = 210;
			int i = 0;
			int lines = 0;
			foreach (string  t in waveText)
			{
				if (lines >= linesToDraw)
				{
					break;
				}

				j += (3 * 15);
                Sprite.drawText(new Vector2(MathHelper.Clamp(x + i, 565, 10000), j),  t, 3);
				i += (3 * 15);
				lines++;
			}
		}

		public bool updateWave(int camerapos, Character[] character)
		{
			if (character[0].health < p1health)
			{
				character[0].health = p1health;
			}

			if (character[1].health < p2health)
			{
				character[1].health = p2health;
			}

			counter++;
			if (counter == waveMessageTimer)
			{
				counter = 0;
				timer = 600;
				setupStore(camerapos);
				return true;
			}

			return false;
		}

        void setupStore(int camerapos)
        {
            foreach (Building item in street.buildings)
			{
                item.state = BuildingState.trader;
			}
		}

		void closeStore()
		{
            foreach (Building item in street.buildings)
			{
                item.state = BuildingState.boardedUp;
			}

			trader.changeSprite();
		}

		public void drawhud(GamePlayState state, bool coop)
		{
			if (timer != 0)
			{
				string time;

				int h = timer / 3600;
				int m = (timer - (h * 3600)) / 60;

				time = pad(m + 1, 2);

                Sprite.drawText(new Vector2(640, 240), "Time until next wave of zombies", 3,  timer > waveMessageTimer ? Color.Yellow : Color.Red, true);
                Sprite.drawText(new Vector2(640, 280), time, 5,  timer > waveMessageTimer ? Color.Yellow : Color.Red, true);
			}

			if (timed)
			{
				Color color = Color.White;
				if (timer != 0 || state == GamePlayState.wave)
				{
					if (state == GamePlayState.wave)
					{
						if (counter % 40 > 20)
						{
							color = Color.Gray;
						}
					}
					else
					{
						if (timer % 40 > 20)
						{
							color = Color.Gray;
						}
					}
				}

				if (!coop)
				{
                    Sprite.drawText(new Vector2(850, 70 + Option.hudPos), playTime,  5,  color, true);
				}
				else
				{
                    Sprite.drawText(new Vector2(640, 70 + Option.hudPos), playTime,  5,  color, true);
				}
			}
		}

		public void drawEnd(PlayerStats[] playerStats, Character[] characters, bool coop)
		{
			Sprite.batch.Draw(Sprite.plainMenu, default(Vector2),  Color.White);
			Sprite.batch.Draw(Sprite.colorChunk, default(Vector2), new Color(255, 187, 0));

			Sprite.batch.Draw(Sprite.poster[2], 
                              new Vector2(130, 72), 
                              default(Rectangle?),  
                              Color.White, 
                              0f, 
                              default(Vector2),  
                              .75f, 
                              SpriteEffects.None,
                              0);

			if (!viewScores)
			{
				if (wave == 7 && timed)
				{
					if (endTimer > 30)
					{
                        Sprite.drawText(new Vector2(920, 180), "Game     ", 6, Color.White, true);
					}

					if (endTimer > 60)
					{
                        Sprite.drawText(new Vector2(920, 180), "     Over", 6, Color.White, true);
					}
				}
				else
				{
					if (endTimer > 10)
					{
                        Sprite.drawText(new Vector2(920, 100), "You     ", 6, Color.DarkRed, Justification.centered);
					}

					if (endTimer > 50)
					{
                        Sprite.drawText(new Vector2(920, 100), "    have", 6, Color.DarkRed, Justification.centered);
					}

					if (endTimer > 90)
					{
                        Sprite.drawText(new Vector2(920, 180), "died", 12, Color.DarkRed, Justification.centered);
					}
				}

				if (endTimer > 100)
				{
                    float value = MathHelper.Clamp((endTimer - 100) / 100f, 0, 1);

					if (coop)
					{
                        Sprite.drawText(new Vector2(130, 360), "Player 1 kills:" + pad((int)(characters[0].ZombiesKilled * value), 5), 4, Color.White, Justification.left, true);
                        Sprite.drawText(new Vector2(130, 410), "Player 2 kills:" + pad((int)(characters[1].ZombiesKilled * value), 5), 4, Color.White, Justification.left, true);

						if (endTimer > 190)
						{
                            Sprite.drawText(new Vector2(1000, 360), "Total kills:", 4, Color.DarkCyan, Justification.centered);
						}

						if (endTimer > 200)
						{
                            Sprite.drawText(new Vector2(1000, 410), pad(characters[0].ZombiesKilled + characters[1].ZombiesKilled, 6), 8, Color.DarkCyan, Justification.centered);
						}
					}
					else
					{
                        Sprite.drawText(new Vector2(130, 360), "Player kills:", 6, Color.White, Justification.left, true);
                        Sprite.drawText(new Vector2(1150, 430), pad((int)(characters[0].ZombiesKilled * value), 6), 6, Color.White,  Justification.right, true);
					}
				}

				if (wave == 7 && timed)
				{
					if (endTimer > 240)
					{
                        Sprite.drawText(new Vector2(1150, 520), playTime, 12, Color.DarkRed, Justification.right);
					}

					if (endTimer > 220)
					{
                        Sprite.drawText(new Vector2(130, 630), "your made it through six waves in  ", 3, Color.White);
					}
				}
				else
				{
					if (endTimer > 240)
					{
                        Sprite.drawText(new Vector2(1150, 560), "wave " + wave, 10, Color.DarkRed, Justification.right);
					}

					if (endTimer > 220)
					{
                        Sprite.drawText(new Vector2(130, 520), "your last stand lasted until:", 3, Color.White);
					}
				}
			}
			else
			{
                Scores.draw(playerStats[0],  ScoreBoardMode(coop), steamType);
			}
		}

		ScoreBoard ScoreBoardMode(bool coop)
		{
			if (timed)
			{
				if (coop)
				{
					return ScoreBoard.localCoopTimed;
				}
                return ScoreBoard.localSingleTimed;
			}
			else
			{
				if (coop)
				{
					return ScoreBoard.localCoopSurvival;
				}
                return ScoreBoard.localSingleSurvival;
			}
		}

		public bool updateEnd(PlayerStats[] playerStats, bool coop, Character[] characters)
		{
			if (!viewScores)
			{
                playerStats[0].setScreen(-3);
                playerStats[1].setScreen(-3);

				if (endTimer == 0)
				{
					if (timed)
					{
						if (wave == 7)
						{
							Scores.addScore(playTimeInSeconds, !coop ? playerStats[0].gamertag() : playerStats[0].gamertag() + "+" + playerStats[1].gamertag(), coop, timed);
							Scores.save();
						}
					}
					else
					{
                        Scores.addScore((wave * 100) + ((int)((subWave / (wave * 3f)) * 100)), !coop ? playerStats[0].gamertag() : playerStats[0].gamertag() + "+" + playerStats[1].gamertag(), coop, timed);
						Scores.save();
					}
				}

				if (wave == 7 && timed)
				{
					if (endTimer == 20 || endTimer == 60)
					{
                        Sound.playSound( "shot");
					}
				}
				else
				{
					if (endTimer == 10 || endTimer == 50 || endTimer == 90)
					{
                        Sound.playSound("shot");
					}
				}

				if (endTimer > 100 && endTimer < 200 && characters[0].ZombiesKilled + characters[1].ZombiesKilled > 100)
				{
                    Sound.playSound("coin");
				}

				if (endTimer == 240)
				{
					if (timed)
					{
						if (wave == 7)
						{
                            Sound.playSound("cash");
						}
					}
					else
					{
                        Sound.playSound("cash");
					}
				}

				if (endTimer > waveMessageTimer)
				{
					if (playerStats[0].actionButtonPressed(GameAction.accept) || playerStats[1].actionButtonPressed(GameAction.accept) ||
						playerStats[0].actionButtonPressed(GameAction.back) || playerStats[1].actionButtonPressed(GameAction.back))
					{
						Scores.getScores(ScoreBoardMode(coop), playerStats[0]);
						viewScores = true;
					}
				}
				else
				{
					endTimer++;
				}
			}
			else
			{
                playerStats[0].setScreen(-5);
                playerStats[1].setScreen(-5);
				Scores.update(ScoreBoardMode(coop), steamType);

				if (playerStats[0].actionButtonPressed(GameAction.accept) || playerStats[1].actionButtonPressed(GameAction.accept) ||
					playerStats[0].actionButtonPressed(GameAction.back) || playerStats[1].actionButtonPressed(GameAction.back))
				{
                    playerStats[0].gameState = GameState.titleScreen;
                   
				}

				if (playerStats[0].actionButtonPressed(GameAction.switchScores))
				{
					steamType = steamType + 1;
					if (steamType == SteamType.size)
					{
						steamType = SteamType.top;
					}
				}
			}
			return false;
		}

		string pad(int number, int digets)
		{
			int missing = digets - (number.ToString().Count());
			string hold = "";
			for (int i = 0; i < missing; i++)
			{
				hold += "0";
			}

			hold += number.ToString();
			return hold;
		}

		public void drawScroes()
		{
            Sprite.batch.Draw(Sprite.block, new Rectangle(0, 0, 1280, 720), Color.Black);
		}

		public void updateScores()
		{
        }
    }
}
