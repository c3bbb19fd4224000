/// <summary>
/// Creates one shared T on first read of instance, then returns that same object.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T m_Instance;

	public static T instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new T();
			}
			return m_Instance;
		}
	}
}
