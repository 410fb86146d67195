/*
 * The six task kinds, by what they count; TaskManager counts them in an int[6].
 */
public enum TaskList
{
	Stunt1,
	Stunt2,
	Stunt3,
	BreakObjects,
	CrushCars,
	Distance
}
