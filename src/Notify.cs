// A named logger: each class holds one made with its own name.
public class Notify
{
    public string Name;

    public Notify(string name)
    {
        Name = name;
    }
}
