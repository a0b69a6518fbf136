/*
 * Moves a rigidbody along one axis chosen by Move, from its start position toward a point Range
 * away, for as long as ScrapeTime lasts. FixedUpdate runs a cycle of states. Stop drives the body
 * to the Range end and then switches to Ready. Ready waits for StartScrape to add time. Up then
 * heads back toward the start and Down toward the Range end, alternating, while checkTime spends
 * the time; when it runs out the state returns to Stop. Each move helper returns true once its end
 * is reached, and otherwise takes one step and returns false.
 */
using UnityEngine;

/**
 * 指定時間の間、掻き出し用オブジェクトを往復させ、
 * 時間切れで初期位置に戻すものです。
 */
public class InnerCoinScraper : MonoBehaviour {
	
	public enum ScraperState {
		Ready,
		Up,
		Down,
		Stop
	}
	
	public enum MoveType {
		UpDown,
		LeftToCenter,
		RightToCenter,
		CenterToZ,
	}
	
	public MoveType Move;
	
	public float Range = 2f;
	
	public float Speed {
		// For example, a Range of 2 gives 2.5 units per second, so each leg takes about 0.8
		// seconds.
		get { return this.Range / 0.8f; }
	}
	
	public float ScrapeTime;
	
	private UnityEngine.Vector3 StartPosition;
	
	private ScraperState State = ScraperState.Stop;
	
	private UnityEngine.Vector3 tmpV = new UnityEngine.Vector3();
	
	public void StartScrape(float time) {
		// Adds to any remaining time, so a call during a run makes the run longer.
		this.ScrapeTime += time;
	}
	
	private void Awake() {
		this.StartPosition = this.transform.position;
		// Starting in Stop makes the first FixedUpdate steps move the body from its start to the
		// Range end.
		this.State = ScraperState.Stop;
	}
	
	private void FixedUpdate()  {
		switch(this.State) {
		case ScraperState.Ready:
			if(this.ScrapeTime > 0) {
				this.State = ScraperState.Up;
			}
			break;
		case ScraperState.Stop:
			if(this.move(true)) {
				this.State = ScraperState.Ready;
			}
			break;
		case ScraperState.Down:
			if(this.move(true)) {
				this.State = ScraperState.Up;
			}
			this.checkTime();
			break;
		case ScraperState.Up:
			if(this.move(false)) {
				this.State = ScraperState.Down;
			}
			this.checkTime();
			break;
		}
	}
	
	private bool move(bool down) {
		switch(this.Move) {
		case MoveType.LeftToCenter:
			return this.moveLeftToCenter(down);
		case MoveType.RightToCenter:
			return this.moveRightToCenter(down);
		case MoveType.CenterToZ:
			return this.moveCenterToZ(down);
		case MoveType.UpDown:
		default:
			// UpDown and any unlisted value move vertically.
			return this.moveUpDown(down);
		}
	}
	
	private bool moveUpDown(bool down) {
		bool move = true;
		if(down) {
			// In these helpers a true local move means the end is already reached and no step is
			// taken. The down end here is start.y - Range, and the up end is just above start.y.
			if(this.StartPosition.y - this.Range < this.transform.position.y) {
				move = false;
			}
		}
		if(!down) {
			if(this.StartPosition.y >= this.transform.position.y) {
				move = false;
			}
		}
		if(move) {
			return true;
		}
		float dummydown = 1.0f;
		if(down) {
			dummydown = -1.0f;
		}
		// x and z stay pinned to the start, so only y changes.
		this.tmpV.Set(this.StartPosition.x, this.transform.position.y + this.Speed * dummydown * Time.deltaTime, this.StartPosition.z);
		this.rigidbody.MovePosition(this.tmpV);
		return false;
	}

	private bool moveLeftToCenter(bool down) {
		bool move = true;
		if(down) {
			// Here the down end is start.x - Range.
			if(this.StartPosition.x - this.Range < this.transform.position.x) {
				move = false;
			}
		}
		if(!down) {
			if(this.StartPosition.x >= this.transform.position.x) {
				move = false;
			}
		}
		if(move) {
			return true;
		}
		float flag = 1.0f;
		if(down) {
			flag = -1.0f;
		}
		this.tmpV.Set(
			this.transform.position.x + this.Speed * flag * Time.deltaTime,
			this.StartPosition.y,
			this.StartPosition.z
		);
		this.rigidbody.MovePosition(this.tmpV);
		return false;
	}

	private bool moveRightToCenter(bool down) {
		bool move = true;
		if(down) {
			if(this.StartPosition.x + this.Range > this.transform.position.x) {
				move = false;
			}
		}
		if(!down) {
			if(this.StartPosition.x <= this.transform.position.x) {
				move = false;
			}
		}
		if(move) {
			return true;
		}
		float flag = 1.0f;
		// Down steps toward +x here, so the Range end is start.x + Range.
		if(!down) {
			flag = -1.0f;
		}
		this.tmpV.Set(
			this.transform.position.x + this.Speed * flag * Time.deltaTime,
			this.StartPosition.y,
			this.StartPosition.z
		);
		this.rigidbody.MovePosition(this.tmpV);
		return false;
	}
	
	private bool moveCenterToZ(bool down) {
		bool move = true;
		if(down) {
			if(this.StartPosition.z + this.Range > this.transform.position.z) {
				move = false;
			}
		}
		if(!down) {
			// The up leg ends once z is at or below start.z; the down end is start.z + Range.
			if(this.StartPosition.z < this.transform.position.z) {
				move = false;
			}
		}
		if(move) {
			return true;
		}
		float flag = 1.0f;
		if(!down) {
			flag = -1.0f;
		}
		this.tmpV.Set(
			this.StartPosition.x,
			this.StartPosition.y,
			this.transform.position.z + this.Speed * flag * Time.deltaTime
		);
		this.rigidbody.MovePosition(this.tmpV);
		return false;
	}
	
	private void checkTime() {
		this.ScrapeTime -= Time.deltaTime;
		// The time is clamped at zero. The body is left wherever it is, and the Stop state then
		// drives it to the Range end.
		if(this.ScrapeTime <= 0) {
			this.ScrapeTime = 0;
			this.State = ScraperState.Stop;
		}
	}
}
