-- The game's Lua side in the example: LuaManager runs this file, then Main; cutscenes call sendMsg.
function Main()
	print("Lua: Main")
end

function sendMsg(...)
	print("Lua heard: " .. table.concat({...}, " "))
end
