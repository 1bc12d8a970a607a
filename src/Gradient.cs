/*
 * Recolours a UI graphic's vertices with a vertical gradient, from bottomColor at the lowest
 * vertex to topColor at the highest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect 
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;
	public override void ModifyVertices(List<UIVertex> vertexList)
	{
		if(!IsActive() || vertexList.Count == 0)
			return;
		
		int count = vertexList.Count;
		float bottomY, topY;
		
		bottomY = vertexList[ 0 ].position.y;
		topY = vertexList[ 0 ].position.y;
		
		// The else-if still finds both extremes, because both bounds start at the first vertex and
		// a new top can never also be a new bottom.
		for( int i = 1; i < count; i++ )
		{
			float y = vertexList[ i ].position.y;
			if( y > topY )
			{
				topY = y;
			}
			else if( y < bottomY )
			{
				bottomY = y;
			}
		}
		
		float uiElementHeight = topY - bottomY;
		
		for( int i = 0; i < count; i++ )
		{
			UIVertex uiVertex = vertexList[ i ];
			// Height is normalised to 0..1, so a vertex halfway between bottomY and topY gets the
			// colour midway between the two.
			uiVertex.color = Color32.Lerp( bottomColor, topColor, ( uiVertex.position.y - bottomY ) / uiElementHeight );
			vertexList[ i ] = uiVertex;
		}
	}
}
