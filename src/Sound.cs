public class Sound : AudioLoader
{
    /*
        列挙して読み込んだ数だけ、変数を作ればいいんです。
        後々、楽に名前を変更するために
        楽曲の名前と厳密な確認をするようにしてます。
        どんな曲があるのかをプログラマーがわかるように
    */


    public static AudioData se_land;
    public static AudioData se_continue;
    public static AudioData se_jump;
    public static AudioData se_hit;
    public static AudioData se_fire;
    public static AudioData se_dead;
    public static AudioData se_damage;
    public static AudioData se_start;
    public static AudioData se_pose;
    public static AudioData pi3_a;
    public static AudioData se_juice2;

    private void
    Awake()
    {
        // Each name passed to the loader must match a sound asset name exactly.
        se_land = LoadSound("se_land");
        se_continue = LoadSound("se_continue");
        se_jump = LoadSound("se_jump");
        se_hit = LoadSound("se_hit");
        se_fire = LoadSound("se_fire");
        se_dead = LoadSound("se_dead");
        se_damage = LoadSound("se_damage");
        se_start = LoadSound("se_start");
        se_pose = LoadSound("se_pose");
        pi3_a = LoadSound("pi3_a");
        se_juice2 = LoadSound("se_juice2");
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
