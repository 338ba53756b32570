<%@ Page Language="C#" Inherits="WebTm.lt_s.sub" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>现场直播</title></head>
<body>
  <p id="LabShow"><%= mLabShow %></p>
  <p>已开 <span id="BallLen"><%= mBallLenb %></span> 球:
     <span class="ball"><%= mBallA %></span> <span class="ball"><%= mBallB %></span> <span class="ball"><%= mBallC %></span>
     <span class="ball"><%= mBallD %></span> <span class="ball"><%= mBallE %></span> <span class="ball"><%= mBallF %></span>
     特码 <span class="ball"><%= mBall %></span></p>
</body>
</html>
