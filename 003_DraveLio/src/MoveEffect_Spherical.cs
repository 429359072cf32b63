using UnityEngine;

/// <summary>
/// Moves the object once, over MoveTime seconds, from its local position to a point offset by
/// MoveToPoint along its own X and Y, on a cubic Bézier curve in one plane of the parent's space.
/// </summary>
public class MoveEffect_Spherical : MonoBehaviour
{
	public Vector2 MoveToPoint;	//ex:0,0 X1, Y1
	public float MoveTime;		//time
	public Vector2 StartCuveValue = new Vector2(0,0);		//ex:0,0 X1, Y1
	public Vector2 EndCurveValue = new Vector2(0,0);		//ex:0,0 X1, Y1
	public bool PathPreview = false;
	
	private Vector3 StartpointPos;
	private Vector3 EndpointPos;
	private bool ReadyForSet = false;
	private float AccumTime;	//진행시간에대한 보간
	private Vector3 CurPosition;		//현재위치
	private int FinalAxis;				//결국 어떤축이 계산되는가
	private Vector2 StartTangentPos;
	private Vector2 EndTangentPos;
	
	private Vector2 curXYpos;	//계산된 현재 x , y vector
	private Vector2 startXYpos;	//시작점의 x , y vector
	private Vector2 endXYpos;	//끝점의 x , y vector
	
	// Use this for initialization
	void Start ()
	{
		//시작점과 끝점의 위치를 보고, 두 수의 값이 한 축에대해 가장 크다면. 그 반대축이 계산기준이 된다.
		//계산 기준이 되는 3d position 을 2d vector로 만들어 게산이 완료되었다면 다시 3d Position 으로 변환하는 과정이 필요
		Vector2 FirstXYpos = new Vector2(0,0);
		Vector2 LastXYpos = new Vector2(0,0);
		
		// MoveToPoint (0,0) leaves ReadyForSet false, so the object never moves.
		if(MoveToPoint.x != 0 || MoveToPoint.y != 0) // 이값이 모두 0 이라면 계산할 필요 없이 정지상태임
		{
			ReadyForSet = true;
			
			//시작점을 계산
			StartpointPos = transform.localPosition;
			
			//상대적좌표로 시작점을 계산한다.
			GameObject GobjTemp = new GameObject();
			// The copy has this object's parent, rotation and scale, so a Space.Self translate
			// gives the end point in the parent's local space.
			GobjTemp.transform.parent = this.transform.parent; //같은 계층 생성
			GobjTemp.transform.localPosition = this.transform.localPosition;//현재 좌표
			GobjTemp.transform.localRotation = this.transform.localRotation;
			GobjTemp.transform.localScale = this.transform.localScale;
			GobjTemp.transform.Translate(MoveToPoint.x,MoveToPoint.y,0,Space.Self);
			EndpointPos = GobjTemp.transform.localPosition;	//최종위치도 획득
			
			//방향을 찾기위해 움직일 Vector(current - Prev position)
			Vector3 MoveVector = EndpointPos - StartpointPos; 
			// Back to the start, then a step of (10,10) on the object's own axes shows which
			// parent axes they map onto.
			GobjTemp.transform.Translate(-MoveToPoint.x,-MoveToPoint.y,0,Space.Self);
			//분석을 위해 10이 말 Ani src 를구해서 끝점도 이동시킴
			Transform temptrans = GobjTemp.transform;
			temptrans.Translate(10.0f,10.0f,0.0f,Space.Self);
			
			
			// The parent axis that neither the move nor the test step changes is held fixed; the
			// other two become the 2D x and y, and FinalAxis records that mapping for CalCurPos to
			// undo.
			if(Mathf.Abs(MoveVector.x) < 0.01f && Mathf.Abs(temptrans.localPosition.x) - Mathf.Abs(StartpointPos.x) < 0.01f)	//최종 x 가 같고 이동시킨 x축과 원점이 같을 경우
			{
				if(Mathf.Abs(MoveVector.y) - Mathf.Abs(MoveToPoint.x) < 0.01f)
				{
					FinalAxis = 1;
					FirstXYpos.x = StartpointPos.y; //시작점의 y
					FirstXYpos.y = StartpointPos.z; //시작점의 z
					LastXYpos.x = EndpointPos.y;	//끝점의 y
					LastXYpos.y = EndpointPos.z; //끝점의 z
				}
				else if(Mathf.Abs(MoveVector.y) - Mathf.Abs(MoveToPoint.y) < 0.01f)
				{
					FinalAxis = 2;
					FirstXYpos.x = StartpointPos.z; //시작점의 z
					FirstXYpos.y = StartpointPos.y; //시작점의 y
					LastXYpos.x = EndpointPos.z;	//끝점의 z
					LastXYpos.y = EndpointPos.y; //끝점의 y
				}
			}
			else if(Mathf.Abs(MoveVector.y) < 0.01f && Mathf.Abs(temptrans.localPosition.y) - Mathf.Abs(StartpointPos.y) < 0.01f) //최종 y 가 같고 이동시킨 y축과 원점이 같을 경우
			{
				if(Mathf.Abs(MoveVector.x) - Mathf.Abs(MoveToPoint.x) < 0.01f)
				{
					FinalAxis = 3;
					FirstXYpos.x = StartpointPos.x; //시작점의 x
					FirstXYpos.y = StartpointPos.z; //시작점의 z
					LastXYpos.x = EndpointPos.x;	//끝점의 x
					LastXYpos.y = EndpointPos.z; //끝점의 z
				}
				else if(Mathf.Abs(MoveVector.x) - Mathf.Abs(MoveToPoint.y) < 0.01f)
				{
					FinalAxis = 4;
					FirstXYpos.x = StartpointPos.z; //시작점의 z
					FirstXYpos.y = StartpointPos.x; //시작점의 x
					LastXYpos.x = EndpointPos.z;	//끝점의 z
					LastXYpos.y = EndpointPos.x; //끝점의 x
				}
			}
			else if(Mathf.Abs(MoveVector.z) < 0.01f) //최종 z 가 같을 경우
			{
				if(Mathf.Abs(temptrans.localPosition.z) - Mathf.Abs(StartpointPos.z) < 0.01f)	//이동시킨 z축과 원점이 같을 경우
				{
					if(Mathf.Abs(MoveVector.x) - Mathf.Abs(MoveToPoint.x) < 0.01f)
					{
						FinalAxis = 5;
						FirstXYpos.x = StartpointPos.x; //시작점의 x
						FirstXYpos.y = StartpointPos.y; //시작점의 y
						LastXYpos.x = EndpointPos.x;	//끝점의 x
						LastXYpos.y = EndpointPos.y; //끝점의 y
					}
					else if(Mathf.Abs(MoveVector.x) - Mathf.Abs(MoveToPoint.y) < 0.01f)
					{
						FinalAxis = 6;
						FirstXYpos.x = StartpointPos.y; //시작점의 y
						FirstXYpos.y = StartpointPos.x; //시작점의 x
						LastXYpos.x = EndpointPos.y;	//끝점의 y
						LastXYpos.y = EndpointPos.x; //끝점의 x
					}
					
				}
			}
			Destroy(GobjTemp);
		}
		else
		{
			if(!ReadyForSet)
				return;
		}
		
		
		
		//시작점과 끝점을 이용한 곡선방정식을 진행하기위한 경로 설정 X , Y
		//3차곡선 방정식을 이용하기위해 두 벡터의 거리의 세개의 1/3 을 구함
		float Gabx = (LastXYpos.x - FirstXYpos.x) / 3;
		float Gaby = (LastXYpos.y - FirstXYpos.y) / 3;
		if(ReadyForSet)
		{
			StartTangentPos.x = FirstXYpos.x + Gabx + StartCuveValue.x;
			StartTangentPos.y = FirstXYpos.y+Gaby + StartCuveValue.y;
			EndTangentPos.x = LastXYpos.x -Gabx + EndCurveValue.x;
			EndTangentPos.y = LastXYpos.y-Gaby + EndCurveValue.y;
			
			startXYpos = new Vector2(FirstXYpos.x, FirstXYpos.y);
			endXYpos = new Vector2(LastXYpos.x, LastXYpos.y);
			
			
			AccumTime =0.0f;
		}
	}
	
	// Update is cal**d once per frame
	void Update () 
	{
		if(!ReadyForSet)
		{
			return;
		}
		// AccumTime is progress from 0 to 1; MoveTime 0 makes it infinite, so the object jumps to
		// the end on the first frame.
		AccumTime += Time.deltaTime / MoveTime;
		if(AccumTime >= 1.0f)
		{
			// Snaps exactly to the end point, then stops, so the move runs only once.
			transform.localPosition = EndpointPos;
			AccumTime = 0.0f;
			ReadyForSet = false;
		}
		else
		{
			CalCurPos();
			transform.localPosition = CurPosition;
		}
	}

	void CalCurPos()
	{
		// Cubic Bézier. With the example points at t = 0.5: 0.375·(1,2) + 0.375·(2,4) +
		// 0.125·(3,6) = (1.5,3), the midpoint.
		curXYpos = Mathf.Pow((1-AccumTime) , 3) * startXYpos 
			+ 3*Mathf.Pow((1-AccumTime) , 2) *AccumTime *StartTangentPos 
				+ 3*(1-AccumTime)*Mathf.Pow(AccumTime , 2) * EndTangentPos + Mathf.Pow(AccumTime , 3) *endXYpos;
		
		// Puts the 2D result back on its parent axes; the held axis keeps its start value.
		if(FinalAxis == 1) //연산결과가 x축일 경우
			CurPosition = new Vector3(StartpointPos.x , curXYpos.x, curXYpos.y );
		else if(FinalAxis == 2) //연산결과가 x축일 경우
			CurPosition = new Vector3(StartpointPos.x , curXYpos.y, curXYpos.x );
		else if(FinalAxis == 3) //연산결과가 y축일 경우
			CurPosition = new Vector3(curXYpos.x , StartpointPos.y, curXYpos.y);
		else if(FinalAxis == 4) //연산결과가 y축일 경우
			CurPosition = new Vector3(curXYpos.y , StartpointPos.y, curXYpos.x);
		else if(FinalAxis == 5) //연산결과가 z축일 경우
			CurPosition = new Vector3(curXYpos.x , curXYpos.y, StartpointPos.z);
		else if(FinalAxis == 6) //연산결과가 z축일 경우
			CurPosition = new Vector3(curXYpos.y , curXYpos.x, StartpointPos.z);
		
		else 
			CurPosition = new Vector3(curXYpos.x , curXYpos.y, StartpointPos.z);	
	}
}
