/*
 * Base for map layers built from JSON. Reserve applies the layer's visibility, name, local
 * position and optional properties to this behaviour, and AfterStop destroys it.
 */
using UnityEngine;

public abstract class MapLayer : ManagedBehaviour
{

    protected LayerProperty property { get; private set; }

    protected void Reserve( JSONObject jsonObject , int order )
    {
        ReserveVisible( jsonObject );
        ReserveGameObject( jsonObject );
        ReserveProperty( jsonObject );
    }

    void ReserveVisible( JSONObject jsonObject )
    {
        var visible = jsonObject.GetBool( "visible" );
        gameObject.SetActive( visible );
    }

    protected void ReserveGameObject( JSONObject jsonObject )
    {
        name = jsonObject.GetString( "name" ).value;
        // Every layer sits at the origin of its parent.
        this.SetLocalPosition( Vector3.zero );
    }

    protected void ReserveProperty( JSONObject jsonObject )
    {
        // Without a properties key, property stays unset.
        if ( !jsonObject.HasKey( "properties" ) ) { return; }
        property = new LayerProperty( jsonObject.GetObj( "properties" ) );
    }

    protected override void AfterStop()
    {
        this.DoDestroy();
    }
}
