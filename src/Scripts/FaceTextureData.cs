/*
 * Plain data holder pairing a float time with an int type; both constructors and Init set the same
 * two fields.
 */
using UnityEngine;

public class FaceTextureData {

		public float time;
		public int type;
		
		public FaceTextureData ()
		{
				time = 0.0f;
				type = 0; 
		}
		
		public FaceTextureData (float l_time, int l_type) : this()
		{
				time = l_time;
				type = l_type;
		}
		
		public void Init (float l_time, int l_type)
		{
				time = l_time;
				type = l_type;
		}
}
