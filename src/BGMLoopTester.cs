/*
 * Plays an intro clip, then a looping main clip, and scales sprites to each clip's loudness. Start
 * builds the audio sources, a hidden intro sprite and seven hidden main sprites, each main sprite
 * with its own sample buffer. MainRoutine then calls DanceImage once per frame for the intro and
 * for one main sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BGMLoopTester : MonoBehaviour
{
    public AudioClip intro;
    public AudioClip main;

    AudioSource introSource;
    AudioSource mainSource;

    GameObject introImage;

    const int mainImageCount = 7;
    /// <summary>
    /// Shared by all seven main sprites. It toggles each time a main sample is loud enough, and
    /// while it is true every main update picks a new direction.
    /// </summary>
    bool directionChangeMode;
    List<GameObject> mainImages = new List<GameObject>();

    float[] introBuffer = new float[ 256 ];
    List<float[]> mainBuffers = new List<float[]>();

    float direction = 1.0f;

    void Start()
    {
        introSource = gameObject.AddComponent<AudioSource>();
        mainSource = gameObject.AddComponent<AudioSource>();

        introSource.clip = intro;
        mainSource.clip = main;

        introImage = new GameObject( "IntroImage" );
        introImage.transform.localScale = Vector3.zero;

        introImage.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>( "Chibi" );

        for ( int i = 0; i < mainImageCount; i++ )
        {
            var gameObject = new GameObject( "MainImage" );
            gameObject.SetPosition( -3 + i * 1 , -2 , 0 );
            gameObject.SetScale( 0 , 0 , 0 );

            gameObject.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>( "GohYah" );
            mainImages.Add( gameObject );
            mainBuffers.Add( new float[ 256 ] );
        }

        StartCoroutine( MainRoutine() );
    }

    IEnumerator MainRoutine()
    {
        yield return new WaitForSeconds( 0.5f );

        introSource.Play();
        mainSource.loop = true;
        // Delaying the main clip by the intro's length makes it start after the intro, and looping
        // repeats only the main clip.
        mainSource.PlayDelayed( intro.length );

        while ( true )
        {
            if ( introSource.isPlaying )
            {
                DanceImage( introSource, introImage, introBuffer );
            }
            else
            {
                introImage.SetScale( 0 , 0 , 0 );
            }

            // Only one main sprite is updated per frame, so each keeps its scale for seven frames;
            // for example, frame 15 updates index 1.
            var currentMainImageIndex = Time.frameCount % mainImageCount;
            DanceImage( mainSource , mainImages[ currentMainImageIndex ] , mainBuffers[currentMainImageIndex] , true );
            yield return null;
        }
    }

    
    void DanceImage(AudioSource source , GameObject image , float[] buffer , bool directionChangable = false)
    {
        var data = 0f;
        source.GetOutputData( buffer , 0 );
        foreach ( var value in buffer ) { data += value * value; }
        data = Mathf.Sqrt( data / buffer.Length );
        // Maps RMS on a log scale: RMS 1 gives 1, 0.1 gives 0.5 and 0.01 gives 0. Silence gives
        // negative infinity, which the clamp turns into 0.
        var rate = 0.5f*( 2 + Mathf.Log10( data ) );
        var scale = Mathf.Clamp01( rate );

        if(directionChangable)
        {
            if ( rate > 0.85f ) {
                directionChangeMode = !directionChangeMode;
            }
            if ( directionChangeMode ) {
                direction = Rnd.Either( -1f , 1f );
            }
            // A negative x scale mirrors the sprite, and direction keeps its last value while the
            // mode is off.
            image.SetScale( scale * direction , scale , scale );
        }
        else
        {
            image.SetScale( scale , scale , scale );
        }
    }
}
