using Xunit;

[Collection("server")]
public class BootTests
{
    [Fact]
    public void LoginModuleStartsInTheFirstScene()
    {
        string output = Harness.Play("wait 1; show", "--module LoginModule");
        Assert.Contains("LoginView", output);
        Assert.DoesNotContain("[ERROR]", output);
    }
}
