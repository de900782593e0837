namespace system.sound
{
    /// <summary>
    /// The game's sound: one music track, one ambient loop and one-shot effects, each kept only
    /// while its switch is on. The tracks chosen are remembered while music is off, so switching
    /// music back on resumes them.
    /// </summary>
    public static class Audio
    {
        public static bool MusicOn { get; private set; } = true;
        public static bool SoundOn { get; private set; } = true;

        /// <summary>
        /// The track asked for last, playing only while MusicOn.
        /// </summary>
        public static string Music { get; private set; }

        /// <summary>
        /// The ambient loop asked for last, playing only while SoundOn.
        /// </summary>
        public static string Ambient { get; private set; }

        /// <summary>
        /// The last effect played; effects asked for while sound is off are not played.
        /// </summary>
        public static string LastEffect { get; private set; }

        public static void SetMusic(bool on)
        {
            MusicOn = on;
        }

        public static void SetSound(bool on)
        {
            SoundOn = on;
        }

        public static void Main()
        {
            Music = "main";
        }

        public static void GamePlay()
        {
            Music = "gameplay";
        }

        public static void Jungle()
        {
            Ambient = "jungle";
        }

        public static void Seagull()
        {
            Ambient = "seagull";
        }

        public static void BtnOn()
        {
            Effect("btn_on");
        }

        public static void BtnOff()
        {
            Effect("btn_off");
        }

        public static void Congrat()
        {
            Effect("congrat");
        }

        public static void Victory()
        {
            Effect("victory");
        }

        public static void Defeat()
        {
            Effect("defeat");
        }

        public static void CoreEffect(string key)
        {
            Effect("core/" + key);
        }

        private static void Effect(string key)
        {
            if (SoundOn)
            {
                LastEffect = key;
            }
        }
    }
}
