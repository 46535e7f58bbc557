public class Music : AudioLoader
{
    /*
        列挙して読み込んだ数だけ、変数を作ればいいんです。
        後々、楽に名前を変更するために
        楽曲の名前と厳密な確認をするようにしてます。
        どんな曲があるのかをプログラマーがわかるように
    */
    public static AudioData opening_intro;
    public static AudioData test_stage;
    public static AudioData gameover;
    public static AudioData opening_main;

    //*音楽の読み込み
    private void Awake()
    {
        // Each name passed to the loader must match an audio asset name exactly.
        opening_intro = LoadMusic("opening_intro");
        test_stage = LoadMusic("test_stage");
        gameover = LoadMusic("gameover");
        opening_main = LoadMusic("opening_main");
    }
    /// <summary>
    /// The main track is delayed by the intro's length in seconds (AudioData.length), so it starts
    /// right as the intro ends.
    /// </summary>
    public static void PlayIntroAndLoop(AudioData intro, AudioData main)
    {
        intro.PlayOnce();
        main.PlayDelayed(intro.length);
    }
}
