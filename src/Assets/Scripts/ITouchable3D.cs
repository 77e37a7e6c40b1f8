// A collider object that T_TouchClass sends touches to
public interface ITouchable3D
{
	void OnTouchBegan();
	void OnTouchEnded();
	void OnTouchMoved();
	void OnTouchStayed();
	void OnTouchEndedAnywhere();
	void OnTouchMovedAnywhere();
	void OnTouchStayedAnywhere();
}
