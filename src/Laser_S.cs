/*
 * Implements a single short-lived beam. Callers set colour, source and lifetime right after
 * Instantiate, before Start runs. Start then casts a ray along the object's forward axis up to
 * 10000 units and picks the nearest hit that is not the source. It draws the line to that hit, or
 * to full length if nothing is hit, and sends HitByLaser to the object struck. Update counts
 * lifetime down to destruction and, if asked, keeps the line's start pinned to the source.
 * Droplets read the colour, direction and hit point back through the getters to spawn their
 * mixed-colour beams.
 */
using UnityEngine;

public class Laser_S : MonoBehaviour {
	
		private LightColour col;
		private LineRenderer line;
		/// <summary>
		/// Defaults to 0.1 s unless SetLifetime overrides it before the countdown runs out.
		/// </summary>
		private float lifetime = .1f;
		private float max_travel_distance = 10000.0f;
        private GameObject source;
        private Vector3 hitpoint;
        private Vector3 dir;
        private bool snaptosource;

     public void SetLifetime(float newtime)
             {
                 lifetime = newtime;
             }
        
		public void SetColour(LightColour col)
		{
			this.col = col;
		}

        public void SetSource(GameObject source, bool snap)
        {
            this.source = source;
            snaptosource = snap;
        }
	
		// Use this for initialization
		void Start () {
        
			line = gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
            Color rgbcol = col.GetColourAsRGB();
            line.SetColors(rgbcol, rgbcol);
	 
			line.SetPosition(0, transform.position);
	  
			
	                 
	         Matrix4x4 start_mat = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one); 
	                 Vector3 end = new Vector3(0,0,max_travel_distance);  
	           
	                 Vector3 worldEnd = start_mat.MultiplyPoint(end); 
	           // dir is the forward axis scaled to 10000 units in world space; Droplet_S aims its
	           // spawned laser along it.
	           dir = worldEnd - transform.position;
	      
	                 //Check for impacts, otherwise display end laser as defined.
			
			//prepare for lots of pew pews
			RaycastHit[] hits;
			// RaycastAll returns hits in no guaranteed order, so the loop below searches for the
			// smallest distance itself.
			hits = Physics.RaycastAll(transform.position, dir, max_travel_distance);
			
			float closest = float.PositiveInfinity;
			RaycastHit closestHit = new RaycastHit();
			
			foreach (RaycastHit hit in hits){
				// The source is skipped so a beam fired from inside or at a droplet does not
				// strike the object it came from.
				if(hit.distance < closest && hit.collider.gameObject != source){
					//if this is the closest!
					closest = hit.distance;
					closestHit = hit;	
				
				}
			}
			
			if (closest < float.PositiveInfinity) {
	             
	             //Send a message here to the thing we just hit
				line.SetPosition(1, closestHit.point);
                // hitpoint is set only on a hit; otherwise it keeps its zero default.
                hitpoint = closestHit.point;

	             // DontRequireReceiver lets the beam strike walls and other objects that lack a
	             // HitByLaser handler.
	             closestHit.collider.gameObject.SendMessage(
	                 "HitByLaser",
	                 this,
	                 SendMessageOptions.DontRequireReceiver
	             );
	         } else {
                 line.SetPosition(1, worldEnd);
	             //show end point of laser, it never struck anything.
	         }
	         
            
		}

        void Update()
        {
            lifetime -= Time.deltaTime;

            if (lifetime < 0)
            {
                Destroy(gameObject);
            }

            if (snaptosource && source != null)
            {
                line.SetPosition(0, source.transform.position);
            }
        }
        


        public LightColour GetCol()
        {
            return col;
        }

        public Vector3 GetDir()
        {
            return dir;
        }


        public Vector3 GetHit()
        {
            return hitpoint;
        }
	} // end of class Laser
