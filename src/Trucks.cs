/*
 * Names five truck types, TRUCK_1 to TRUCK_5, valued 0 through 4.
 */
namespace Trucks
{
	public enum TruckTypes
	{
		TRUCK_1,
		TRUCK_2,
		TRUCK_3,
		TRUCK_4,
		TRUCK_5
	}
}
