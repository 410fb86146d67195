/*
 * The six task kinds. TaskManager names them by what they count and TaskDisplayer by mission
 * number; both names stand for the same value, and TaskManager counts them in an int[6].
 */
public enum TaskList
{
	Stunt1 = 0, Mission01 = 0,
	Stunt2 = 1, Mission02 = 1,
	Stunt3 = 2, Mission03 = 2,
	BreakObjects = 3, Mission04 = 3,
	CrushCars = 4, Mission05 = 4,
	Distance = 5, Mission06 = 5
}
