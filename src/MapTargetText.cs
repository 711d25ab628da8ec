/*
 * Shows a course-change message in map view whenever the target sector, converted by
 * Utils.mapToSectorCoordinates, differs from the last one seen. The message fades out over eight
 * seconds from the moment of change. Start records the initial sector, so no message appears until
 * the target actually changes.
 */
using UnityEngine;

public class MapTargetText : MonoBehaviour
{
	private Submarine _submarine;
	private ViewStateManager _viewStateManager;
	private tk2dTextMesh _text;

	private Vector2 _lastPosition;
	private float _startTime;

	// Use this for initialization
	void Start ()
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_viewStateManager = GameObject.Find ("ViewStateManager").GetComponent<ViewStateManager> ();
		_text = GetComponent<tk2dTextMesh>();
		_text.text = string.Empty;
		_text.Commit ();

		_lastPosition = Utils.mapToSectorCoordinates(_submarine.getTargetSector ());

		_startTime = 0f;

		this.gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ViewStateManager.State state = _viewStateManager.getCurrentState();
		bool inMapView = (state == ViewStateManager.State.MapView);
		if (!inMapView) {
			this.gameObject.GetComponent<Renderer>().enabled = false;
			return;
		}
		
	
		this.gameObject.GetComponent<Renderer>().enabled = true;
		//before starting the animation the go is transparent
		_text.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

		Vector2 currentTargetPosition = _submarine.getTargetSector ();
		Vector2 sectorPosition = Utils.mapToSectorCoordinates (currentTargetPosition);

		if (sectorPosition.x != _lastPosition.x || sectorPosition.y != _lastPosition.y) {
			_lastPosition = new Vector2 (sectorPosition.x, sectorPosition.y);
			_startTime = Time.time;

			// Sector (4, -3) gets its own message instead of degree labels. The casts to int
			// truncate toward zero.
			if((int)sectorPosition.x == 4 && (int) sectorPosition.y == -3)
			{
				_text.text = "Aye captain, setting new course to Midway Home Base!";
			}
			else{
				string x = getXQuadrant ((int)sectorPosition.x);
				string y = getYQuadrant ((int)sectorPosition.y);

				_text.text = "Aye captain, setting new course to sector " + x + ", " + y + "!";
			}
			_text.Commit();
		}

		float timeDelta = Time.time - _startTime;
		

		// The text is fully opaque for the first 3 seconds, then alpha falls linearly to 0 at 8
		// seconds; for example, 5.5 s gives 0.5. After 8 seconds the transparent color set above
		// stays in place.
		if (timeDelta < 8f)
		{
			if(timeDelta > 3f)
			{
				float alpha = (8f - timeDelta) / 5;
				_text.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			}
			else{
				
			
				_text.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	string getXQuadrant(int xGrid)
	{
		// Grid indices -4 through 4 map to 100°E through 180°E in 10-degree steps; any other index
		// returns an empty string.
		string x = string.Empty;
		switch (xGrid) {
		//going west to east
		case -4:
			x = "100°E";
			break;
		case -3:
			x = "110°E";
			break;
		case -2:
			x = "120°E";
			break;
		case -1:
			x = "130°E";
			break;
		case 0:
			x = "140°E";
			break;
		case 1:
			x = "150°E";
			break;
		case 2:
			x = "160°E";
			break;
		case 3:
			x = "170°E";
			break;
		case 4:
			x = "180°E";
			break;
		}

		return x;
	}


	string getYQuadrant(int yGrid)
	{
		// Grid indices -3 through 3 map to 0°N through 60°N in 10-degree steps; any other index
		// returns an empty string.
		string y = string.Empty;
		switch (yGrid) {

		//going south to north
		case -3:
			y = "0°N";
			break;
		case -2:
			y = "10°N";
			break;
		case -1:
			y = "20°N";
			break;
		case 0:
			y = "30°N";
			break;
		case 1:
			y = "40°N";
			break;
		case 2:
			y = "50°N";
			break;
		case 3:
			y = "60°N";
			break;

		}

		return y;
	}
}
