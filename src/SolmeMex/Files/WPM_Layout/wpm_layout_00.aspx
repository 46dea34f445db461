<h2>@@@Title@@@</h2>
<p></p>
