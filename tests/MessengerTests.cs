using Ralbevel.Mvvm;
using Xunit;

namespace MovieSaver4.Tests
{
	public class MessengerTests
	{
		class Note { }

		// A handler that registers another one while a note is sent does not stop the delivery to the others.
		[Fact]
		public void HandlerMayRegisterWhileANoteIsSent()
		{
			object owner = new object();
			int calls = 0;
			Messenger.Instance.Register<Note>(owner, n => { calls++; Messenger.Instance.Register<Note>(owner, m => calls += 10); });
			Messenger.Instance.Register<Note>(owner, n => calls++);
			Messenger.Instance.Send(new Note());
			Assert.Equal(2, calls);
			Messenger.Instance.Send(new Note());
			Assert.Equal(14, calls);
			System.GC.KeepAlive(owner);
		}
	}
}
