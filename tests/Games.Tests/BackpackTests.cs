namespace Games.Tests { }
