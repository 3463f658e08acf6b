using System;

/// <summary>
/// The start: builds the scene, then runs each line of standard input and prints what follows.
/// </summary>
public class Program {

public static void Main() {
	Host host = new Host();
	string line;
	while ((line = Console.ReadLine()) != null) {
		if (line.Trim().Length > 0) {
			Console.WriteLine("> " + line.Trim());
			Console.Write(host.Run(line));
		}
	}
}

}
