/*
 * The static constructor looks up the GUI, Effect and Screen layer numbers once. It derives a bit
 * mask for each of them, one for all layers, and one for all layers except those three.
 */
using UnityEngine;

public static class GameLayer
{
    public static readonly int screenLayer;
    public static readonly int guiLayer;
    public static readonly int effectLayer;

    public static readonly int allLayerMask;
    public static readonly int screenLayerMask;
    public static readonly int guiLayerMask;
    public static readonly int effectLayerMask;
    public static readonly int mainLayerMask;

    static GameLayer()
    {
        guiLayer = LayerMask.NameToLayer( "GUI" );
        effectLayer = LayerMask.NameToLayer( "Effect" );
        screenLayer = LayerMask.NameToLayer( "Screen" );

        allLayerMask = GetAllLayerMask();
        screenLayerMask = 1 << screenLayer;
        guiLayerMask = 1 << guiLayer;
        effectLayerMask = 1 << effectLayer;
        // XOR against a mask with every bit set clears exactly the GUI, Effect and Screen bits.
        mainLayerMask = allLayerMask ^ ( guiLayerMask | effectLayerMask | screenLayerMask );

    }

    static int GetAllLayerMask()
    {
        var allLayerMask = 0;
        // Sums 1 << 0 through 1 << 31; the last term is int.MinValue, so the result is -1, with
        // every bit set.
        for ( int i = 0; i < 32; i++ )
        {
            var layerMask = ( 1 << i );
            allLayerMask += layerMask;
        }
        return allLayerMask;
    }
}
