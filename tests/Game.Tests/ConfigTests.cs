using UnityEngine;
using Velnotia.Core;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void FirstTouchLoadsTheBuiltInConfig()
        {
            if (Sandbox.Rerun()) return;
            Assert.Equal("Cleaver", AppModel.GameState.StartConfigDto.StartItems[3].ItemName);
        }
    }
}
